/*
 * An animated object of the garden that is no character (a door, a cart, a flock), found by its name
 * by the cutscenes' animation actions: it turns and plays its animator's animations as a character
 * does.
 */
using CharacterSystem;
using UnityEngine;

public class AnimationObject : MonoBehaviour
{
	public string objectName;

	public MovementController MovementController;

	public CharacterAnimatorController AnimController;

	private void Awake()
	{
		if (MovementController == null)
		{
			MovementController = GetComponent<MovementController>();
		}
		if (AnimController == null)
		{
			AnimController = GetComponent<CharacterAnimatorController>();
		}
	}
}
