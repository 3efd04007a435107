/*
 * Replays scripted corrections on saved progress: each id from the game settings names a StageNode
 * asset in the "settings" bundle, whose stages are rebuilt and, when all their conditions hold,
 * have their actions force-finished. One-time fixes are skipped once their id is in the save's
 * Fixes list and are recorded after running, even when no asset was found. Persistent fixes run on
 * every ApplyFixes call and are never recorded.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;

public class ProgressFixator
{
	public ProgressFixator()
	{
	}

	public void ApplyFixes()
	{
		GameSettings gameSettings = ResourceManager.GetGameSettings();
		foreach (string fixId in gameSettings.GetProgressFixes())
		{
			if (IsFixApplied(fixId))
			{
				continue;
			}
			List<ActionStage> list = ReadFixActionsSc(fixId);
			if (list != null)
			{
				list.ForEach(delegate(ActionStage x)
				{
					ProcessActionStage(x);
				});
			}
			ApplyFixToProgress(fixId);
		}
		foreach (string item in gameSettings.GetPersistantProgressFixes())
		{
			List<ActionStage> list2 = ReadFixActionsSc(item);
			if (list2 != null)
			{
				list2.ForEach(delegate(ActionStage x)
				{
					ProcessActionStage(x);
				});
			}
		}
	}

	/// <summary>
	/// Conditions are updated before being read, so GetState reflects current progress; a stage
	/// with no conditions passes TrueForAll and always runs.
	/// </summary>
	private void ProcessActionStage(ActionStage stage)
	{
		stage.Conditions.ForEach(delegate(ScConditionBase x)
		{
			x.Update();
		});
		if (stage.Conditions.TrueForAll((ScConditionBase x) => x.GetState()))
		{
			stage.ActionQueue.ForEach(delegate(ScActionBase x)
			{
				x.ForceFinish();
			});
		}
	}

	private List<ActionStage> ReadFixActionsSc(string path)
	{
		StageNode bundleAssetByName = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<StageNode>("settings", path, true);
		if (bundleAssetByName != null)
		{
			List<ActionStage> list = new List<ActionStage>();
			for (int i = 0; i < bundleAssetByName.stages.Count; i++)
			{
				ActionNode actionNode = bundleAssetByName.stages[i];
				ActionStage actionStage = new ActionStage();
				actionStage.xmlName = actionNode.stageName;
				actionStage.BaseWeight = actionNode.weight;
				// Stages whose actions fail to parse are dropped; the rest are reset before use.
				if (actionStage.ReadActions(actionNode, null, actionStage.xmlName, ActionPriorityWeight.Default))
				{
					actionStage.Reset();
					list.Add(actionStage);
				}
			}
			return list;
		}
		return null;
	}

	private bool IsFixApplied(string fixId)
	{
		return MonoSingleton<StorageController>.Instance.SavesData.Fixes.Contains(fixId);
	}

	private void ApplyFixToProgress(string fixId)
	{
		// The Contains check keeps each id at most once in Fixes.
		if (!MonoSingleton<StorageController>.Instance.SavesData.Fixes.Contains(fixId))
		{
			MonoSingleton<StorageController>.Instance.SavesData.Fixes.Add(fixId);
		}
	}
}
