/*
 * Unlock condition met when the daily challenge named by the challengeid XML attribute is recorded
 * as completed. Without a storage instance or a challenge history it reports not fulfilled.
 */
using System;
using System.Xml;
using Assets.Scripts.Core;
using UnityEngine;

public class UnlockChallengeCompleted : UnlockConditionBase
{
	private string _challengeId;

	public override bool IsFullfilled()
	{
		if (!MonoSingleton<StorageController>.HasInstance || MonoSingleton<StorageController>.Instance.DCHistory == null)
		{
			return false;
		}
		DailyChallengeHistoryItem itemById = MonoSingleton<StorageController>.Instance.DCHistory.GetItemById(_challengeId);
		return itemById != null && itemById.CurrentState == DailyChallengeState.Completed;
	}

	public override bool ReadXml(XmlReader subtree)
	{
		try
		{
			// XmlReader.GetAttribute returns null for a missing attribute, so reading still
			// succeeds and leaves the id null.
			_challengeId = subtree.GetAttribute("challengeid");
			return true;
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
		return false;
	}
}
