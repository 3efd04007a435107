/*
 * Shows one growth stage of a plant by activating only the child object whose index equals the
 * given state; an index outside the range hides them all.
 */
using UnityEngine;

public class Plant : MonoBehaviour
{
	public GameObject[] states;

	public void ChangeGrowingState(int state)
	{
		for (int i = 0; i < states.Length; i++)
		{
			states[i].gameObject.SetActive(i == state ? true : false);
		}
	}

	public void ChangeGrowingStateToNone()
	{
		for(int i = 0; i < states.Length; i++)
		{
			states[i].gameObject.SetActive(false);
		}
	}
}
