/*
 * An input blocker made of one object (a full-screen catcher of a dialog): the object is shown while
 * input is blocked; BlockInput(delay) blocks it for that many seconds.
 */
using UnityEngine;

public class SimpleInputBlocker : IInputBlocker
{
	private readonly GameObject _blocker;

	public SimpleInputBlocker(GameObject blocker)
	{
		_blocker = blocker;
	}

	public void UnlockInput()
	{
		_blocker.SetActive(false);
	}

	public void BlockInput()
	{
		_blocker.SetActive(true);
	}

	public void BlockInput(float delay)
	{
		BlockInput();
		InvokeHelper.Invoke(UnlockInput, delay, false);
	}
}
