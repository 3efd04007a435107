/*
 * A building of the garden, found by its name. A quest with a timer builds it: the building is under
 * construction until the quest's timer runs out (or is skipped), then it waits for the player's tap,
 * and the tap finishes it and completes the quest. Otherwise a tap plays its click animation. Its
 * skin objects show the state it is in.
 */
using Assets.Scripts.Quests;
using UnityEngine;

public class Building : MonoBehaviour
{
	public enum State
	{
		Default,
		Building,
		WaitingForButton,
		Built
	}

	public string buildingName;

	public State CurrentState { get; private set; }

	/// <summary>
	/// The object that shows it.
	/// </summary>
	public BuildingGameObject Object
	{
		get { return GetComponentInChildren<BuildingGameObject>(true); }
	}

	/// <summary>
	/// The quest that builds it, while it is built.
	/// </summary>
	public Quest Parent { get; private set; }

	public void StartTimedBuild(Quest quest)
	{
		Parent = quest;
		SetState(State.Building);
	}

	/// <summary>
	/// The building's timer is over, run out or skipped: it waits for the player's tap.
	/// </summary>
	public void BuildTimerTimeout(bool skipped)
	{
		SetState(State.WaitingForButton);
	}

	public void OnBuildingClick()
	{
		if (CurrentState == State.WaitingForButton)
		{
			Quest quest = Parent;
			Parent = null;
			SetState(State.Built);
			if (quest != null)
			{
				quest.Complete();
			}
			return;
		}
		BuildingAnimation clickAnimation = GetComponentInChildren<BuildingAnimation>();
		if (clickAnimation != null)
		{
			clickAnimation.AnimateClick();
		}
	}

	private void SetState(State state)
	{
		CurrentState = state;
		foreach (BuildingSkinGameObject skin in GetComponentsInChildren<BuildingSkinGameObject>(true))
		{
			skin.UpdateByState(state);
		}
	}
}
