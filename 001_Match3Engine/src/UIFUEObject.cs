/*
 * One first-time tutorial shown in the game's FUE window (UIGameFUEWindow), in stages. OnOpen keeps
 * the window and starts the first stage; SwitchStage shows the objects of that stage only. A
 * subclass moves on from stage to stage (on OnPopupClick, a timer or the player's action) and closes
 * the window after the last; OnWindowClose is called when the window closes.
 */
using System;
using UnityEngine;

public class UIFUEObject : MonoBehaviour
{
	[Serializable]
	public class FUEObjectStage
	{
		public GameObject root;

		// The mask over the object the stage points at, or null.
		public Transform circleMask;

		// Seconds after which the stage moves on by itself; 0 keeps it until the player acts.
		public float maxTime;
	}

	public FUEObjectStage[] stages;

	protected UIGameFUEWindow _fueWindow;

	public virtual void OnOpen(UIGameFUEWindow fueWindow)
	{
		_fueWindow = fueWindow;
		SwitchStage(0);
	}

	public virtual void SwitchStage(int stageIndex)
	{
		for (int i = 0; i < stages.Length; i++)
		{
			if (stages[i].root != null)
			{
				stages[i].root.SetActive(i == stageIndex);
			}
		}
	}

	public virtual void OnPopupClick()
	{
	}

	public virtual void OnWindowClose()
	{
	}
}
