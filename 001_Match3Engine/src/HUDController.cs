/*
 * The HUD of a match-3 level, on its own canvas in the level's scene: the player's counters (coins,
 * stars, lives) with their texts, the booster buttons with their counts (a tap takes the hammer or the
 * swap booster up for the board), the level's progress panel (the level's number, its moves left, what
 * each goal still wants, its tournament points) and energy bar, the pause button, and Alice beside the board (the
 * Match3Alice window). Three panels slide in and out: the user panel with the counters (the
 * inventory), the booster panel and the progress panel; ShowHUD and HideHUD move all three. While
 * progress updates are locked, the counters keep their texts (the level's end counts them up
 * itself). The task panel shows the level's tasks; once it is closed the HUD comes in.
 */
using System;
using Core.InputModule.GameHandlers;
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HUDController : MonoSingleton<HUDController>
{
	[Serializable]
	public class BoosterButton
	{
		public BoosterType type;

		public UIBoosterButton button;
	}

	private const string ALICE_WINDOW = "Match3Alice";

	private const string TASK_PANEL_WINDOW = "TaskPanel";

	public TMP_Text coinsCountTextElement;

	public TMP_Text starsCounterTextElement;

	public TMP_Text heartsCountTextElement;

	public Transform CoinsDestPoint;

	public Transform KeysDestPoint;

	public UITweenMoveAnimation UserPanelTrans;

	public UITweenMoveAnimation BoosterPanelTrans;

	public UITweenMoveAnimation ProgressPanelTrans;

	public UILevelProgressPanel ProgressPanel;

	public Button PauseButton;

	public Transform ContainerForPopups;

	public Transform flyRewardsRoot;

	/// <summary>
	/// Where the coins won on the board fly to.
	/// </summary>
	public RewardAnimController AnimController;

	public BoosterButton[] boosterButtons;

	[SerializeField]
	private EnergyBar _energyBar;

	private bool _progressLocked;

	private bool _boosterButtonsShown;

	private CollectLevelLogic _shownLogic;

	protected override void Init()
	{
		if (GetComponent<Canvas>() == null)
		{
			gameObject.AddComponent<Canvas>();
		}
	}

	private void Start()
	{
		UpdateCoinsCount();
		UpdateStarsCount();
		UpdateHeartsCount();
		RefreshBoosterButtons();
	}

	// The progress panel shows the session's level, its moves left and what each goal still wants.
	private void Update()
	{
		CollectLevelLogic logic = SessionAssistant.logic;
		if (logic == null)
		{
			return;
		}
		if (logic != _shownLogic)
		{
			_shownLogic = logic;
			ProgressPanel.ClearSlots();
			ProgressPanel.SetLevelNum(LevelLoadController.CurrentLevel);
		}
		ProgressPanel.SetMovesCount(logic.MovesCount);
		foreach (CollectLevelLogic.CollectingProgressData goal in logic.Progress)
		{
			(ProgressPanel.GetSlot(goal.id) ?? ProgressPanel.AddSlot(goal.id)).SetData(goal.collected, goal.need);
		}
	}

	// A booster button's tap (the prefab's On Click): a booster the player has is taken up for the board,
	// the hammer as the board's input, the swap booster for the next swap; a second tap puts it down.
	public void OnBoosterButtonClick(BoosterType type)
	{
		GameController game = MonoSingleton<GameController>.Instance;
		BoosterSwap swap = GetComponent<BoosterSwap>();
		bool inUse = type == BoosterType.Hammer ? ControlAssistant.Instance.GetCurrentVisitor<HammerHandlerVisitor>() != null : swap != null && swap.enabled;
		if (!inUse && game.GetBoosterCount(type) <= 0)
		{
			return;
		}
		if (inUse)
		{
			game.DeselectBooster(type);
		}
		else
		{
			game.SelectBooster(type);
		}
		if (type == BoosterType.Hammer)
		{
			ControlAssistant.Instance.SetVisitor(inUse ? (IHandlerVisitor)DefaultHandlerVisitor.GetInstance() : HammerHandlerVisitor.GetInstance());
		}
		else if (swap == null)
		{
			gameObject.AddComponent<BoosterSwap>();
		}
		else
		{
			swap.enabled = !inUse;
		}
	}

	public void ShowHUD()
	{
		UserPanelTrans.ShowElement();
		BoosterPanelTrans.ShowElement();
		ProgressPanelTrans.ShowElement();
	}

	public void HideHUD()
	{
		UserPanelTrans.HideElement();
		BoosterPanelTrans.HideElement();
		ProgressPanelTrans.HideElement();
	}

	public void ShowInventory()
	{
		UserPanelTrans.ShowElement();
	}

	public void HideInventory()
	{
		UserPanelTrans.HideElement();
	}

	// The user panel alone, the other panels out.
	public void ShowOnlyInventory()
	{
		BoosterPanelTrans.HideElement();
		ProgressPanelTrans.HideElement();
		UserPanelTrans.ShowElement();
	}

	public void HideOnlyInventory()
	{
		HideInventory();
	}

	public void ShowAlice(bool animated, bool careBoosters = false)
	{
		Alice().ShowAlice(animated, careBoosters);
	}

	public void HideAlice(bool happy = false)
	{
		Alice().HideAlice(happy);
	}

	public void BringAliceToTheForeground()
	{
		Alice().BringToTheForeground();
	}

	public bool IsBoosterButtonsShown
	{
		get { return _boosterButtonsShown; }
	}

	// The settings button brings the booster buttons in, or puts them away.
	public void OnSettingsPressed(bool show)
	{
		_boosterButtonsShown = show;
		if (show)
		{
			BoosterPanelTrans.ShowElement();
		}
		else
		{
			BoosterPanelTrans.HideElement();
		}
	}

	// The booster buttons brought in, as the settings button does (a tutorial step points at them).
	public void EnableBoosterPanel()
	{
		OnSettingsPressed(true);
	}

	public void EnableButtons()
	{
		SetButtonsInteractable(true);
	}

	public void DisableButtons()
	{
		SetButtonsInteractable(false);
	}

	public void LockUpdateProgress(bool locked)
	{
		_progressLocked = locked;
	}

	public void UpdateCoinsCount()
	{
		if (!_progressLocked)
		{
			coinsCountTextElement.text = MonoSingleton<GameController>.Instance.GetCoins().ToString();
		}
	}

	public void UpdateStarsCount()
	{
		if (!_progressLocked)
		{
			starsCounterTextElement.text = MonoSingleton<GameController>.Instance.GetStars().ToString();
		}
	}

	public void UpdateHeartsCount()
	{
		heartsCountTextElement.text = MonoSingleton<GameController>.Instance.GetHearts().ToString();
	}

	public void RefreshBoosterButtons()
	{
		foreach (BoosterButton boosterButton in boosterButtons)
		{
			boosterButton.button.SetState(MonoSingleton<GameController>.Instance.GetBoosterCount(boosterButton.type), false);
		}
	}

	public EnergyBar GetEnergyBar()
	{
		return _energyBar;
	}

	public EnergyBar EnergyBarSlider
	{
		get { return _energyBar; }
	}

	public UIBoosterButton SwapBoosterButton
	{
		get { return GetBoosterButton(BoosterType.Swap); }
	}

	public UIBoosterButton HammerBoosterButton
	{
		get { return GetBoosterButton(BoosterType.Hammer); }
	}

	private UIBoosterButton GetBoosterButton(BoosterType type)
	{
		BoosterButton booster = boosterButtons == null ? null : System.Array.Find(boosterButtons, x => x.type == type);
		return booster != null ? booster.button : null;
	}

	// The place of the task panel's slot of that index (the panel's own place when it has no such slot).
	public Vector2 GetCollectPanelSlotPos(int id)
	{
		Transform tasks = UIMainController.Instance.GetWindow<UITaskPanelWindow>(TASK_PANEL_WINDOW).LevelTasks;
		return id >= 0 && id < tasks.childCount ? tasks.GetChild(id).position : tasks.position;
	}

	public void HideTaskPanel()
	{
		UIMainController.Instance.GetWindow<UITaskPanelWindow>(TASK_PANEL_WINDOW).CloseWindow();
	}

	public void OnTaskPanelClosed()
	{
		ShowHUD();
	}

	private UIMatch3AliceWindow Alice()
	{
		return UIMainController.Instance.GetWindow<UIMatch3AliceWindow>(ALICE_WINDOW);
	}

	private void SetButtonsInteractable(bool interactable)
	{
		PauseButton.interactable = interactable;
		foreach (BoosterButton boosterButton in boosterButtons)
		{
			boosterButton.button.buttonRef.interactable = interactable;
		}
	}
}
