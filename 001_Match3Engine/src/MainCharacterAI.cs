/*
 * A garden character's idle life: while it is enabled and no stage runs, it picks one of its idle
 * stages (the highest priority among those whose conditions hold, at random by weight, not the same
 * one twice running) and plays it, then the next. A passer plays the idle stages of its passer data.
 * Stages come from stage assets (bundle "settings") added and removed by name; a special action (a
 * stage asset played at once, with the special idles' priority) may break into the running stage.
 * Disabled, it stops its running stage.
 */
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using Passers;
using UnityEngine;

public class MainCharacterAI : BaseAI
{
	private const string STAGES_BUNDLE = "settings";

	public string characterName;

	public bool FastGoFromCamera;

	public bool isOutsideCharacter;

	public PassersData PasserData;

	[SerializeField]
	private List<string> _idleStages = new List<string>();

	[SerializeField]
	private bool _dontRepeatIdles = true;

	[SerializeField]
	private bool _enabledOnStart = true;

	private readonly List<ActionStage> _idles = new List<ActionStage>();

	private readonly Dictionary<string, List<ActionStage>> _idlesByFile = new Dictionary<string, List<ActionStage>>();

	private IdleSelector _idleSelector;

	private ActionStage _currentStage;

	public bool IsEnabled { get; private set; }

	private void Awake()
	{
		_idleSelector = new IdleSelector(_dontRepeatIdles);
	}

	private void Start()
	{
		foreach (string stageFile in _idleStages)
		{
			AddActionStage(stageFile, false, ActionPriorityWeight.Default);
		}
		if (_enabledOnStart)
		{
			Enable();
		}
	}

	/// <summary>
	/// Turns the idle life on or off; off, the running stage stops.
	/// </summary>
	public void Enable(bool enable = true, bool enableInSave = false)
	{
		IsEnabled = enable;
		if (!enable)
		{
			StopCurrentStage();
		}
	}

	/// <summary>
	/// Adds the stages of the stage asset to the idles, once; run, one of them plays at once.
	/// </summary>
	public void AddActionStage(string stageFile, bool run, ActionPriorityWeight priority)
	{
		if (!_idlesByFile.ContainsKey(stageFile))
		{
			List<ActionStage> stages = ReadStages(stageFile, priority);
			if (stages.Count == 0)
			{
				return;
			}
			_idlesByFile.Add(stageFile, stages);
			_idles.AddRange(stages);
		}
		if (run)
		{
			PlayStage(_idleSelector.SelectIdle(_idlesByFile[stageFile]));
		}
	}

	public void RemoveActionsStage(string stageFile)
	{
		List<ActionStage> stages;
		if (!_idlesByFile.TryGetValue(stageFile, out stages))
		{
			return;
		}
		_idlesByFile.Remove(stageFile);
		_idles.RemoveAll(stages.Contains);
	}

	/// <summary>
	/// Plays one of the stage asset's stages (by weight) as a special idle; forced, it breaks into
	/// the running stage, else it waits for none to run.
	/// </summary>
	public void RunRandomSpecialAction(string stageFile, bool force)
	{
		if (_currentStage != null && !force)
		{
			return;
		}
		ActionStage stage = _idleSelector.SelectIdle(ReadStages(stageFile, ActionPriorityWeight.SpecialIdle));
		if (stage != null)
		{
			PlayStage(stage);
		}
	}

	private void Update()
	{
		if (_currentStage != null)
		{
			_currentStage.Update();
			if (_currentStage.IsFinished)
			{
				_currentStage = null;
			}
			return;
		}
		if (!IsEnabled)
		{
			return;
		}
		PlayStage(SelectNextIdle());
	}

	private ActionStage SelectNextIdle()
	{
		if (isOutsideCharacter && PasserData != null)
		{
			if (!PasserData.CanGetRandomAction())
			{
				return null;
			}
			return _idleSelector.SelectIdle(ReadStages(PasserData.GetRandomAction().name, ActionPriorityWeight.Default));
		}
		return _idles.Count > 0 ? _idleSelector.SelectIdle(_idles) : null;
	}

	private void PlayStage(ActionStage stage)
	{
		if (stage == null)
		{
			return;
		}
		StopCurrentStage();
		_currentStage = stage;
		_currentStage.Start();
		if (_currentStage.IsFinished)
		{
			_currentStage = null;
		}
	}

	private void StopCurrentStage()
	{
		if (_currentStage != null)
		{
			_currentStage.Interrupt();
			_currentStage = null;
		}
	}

	private List<ActionStage> ReadStages(string stageFile, ActionPriorityWeight priority)
	{
		List<ActionStage> stages = new List<ActionStage>();
		if (string.IsNullOrEmpty(stageFile))
		{
			return stages;
		}
		StageNode node = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<StageNode>(STAGES_BUNDLE, stageFile, true);
		if (node == null)
		{
			return stages;
		}
		foreach (ActionNode actionNode in node.stages)
		{
			ActionStage stage = new ActionStage();
			stage.xmlName = actionNode.stageName;
			stage.BaseWeight = actionNode.weight;
			if (stage.ReadActions(actionNode, null, stage.xmlName, priority))
			{
				stage.Reset();
				stages.Add(stage);
			}
		}
		return stages;
	}
}
