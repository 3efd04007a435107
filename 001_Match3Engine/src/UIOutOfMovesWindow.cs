/*
 * Offers a player who has run out of moves a deal of extra moves and boosters for coins, or lets
 * them give up the level. SetData rebuilds the task progress, the lost tournament points and the
 * deal rows, and it picks the deal from the fail count. SetFUEMode must be called after SetData
 * because SetData resets the coins text. Playing spends the price, skipped in tutorial mode, and
 * applies the goods, or opens the bank when coins fall short. Closing reports the fail and ends
 * the session, and once the close finishes it opens the try-again window.
 */
using System.Collections.Generic;
using UnityEngine;
using Match3Engine;
using TMPro;
using System.Linq;
using static Match3Engine.CollectLevelLogic;

[UIWindow("OutOfMoves",false,UILayer.UpperWindow,"Match3Game")]
public class UIOutOfMovesWindow : UIBaseWindow
{
	public Transform TaskItemsContainer;
	public Transform BoostersContainer;
	public TMP_Text CoinsCount;
	public TMP_Text MovesInBonusCount;
	public GameObject Plus;
	public GameObject TaskItemTemplate;
    public GameObject LoseTPointsItemTemplate;
	public GameObject BoosterPrefab;
	public GameObject MovesPrefab;
	public int evenItemRotation;
    public Sprite BombIcon;
    public Sprite DynamiteIcon;
    public Sprite WarheadsIcon;
    public Sprite LightningIcon;
    public Sprite HammerIcon;

    public RectTransform PlayButtonTransform;
    public string FueTextKey;

    [SerializeField] private RectTransform _losePointsParent = null;

    /// <summary>
    /// Picked in SetData and used by ButtonPlayAction for the price and the goods; it is only set
    /// when the game settings have a fail-move table.
    /// </summary>
    private GameSettings.DealForFail _actualDeal;
    private System.Collections.Generic.Dictionary<BoosterType, int> _boostersData;
	
	private bool _fueMode;
    /// <summary>
    /// Set only by the close button, so that finishing the close opens the try-again window; a
    /// close after paying leaves it false.
    /// </summary>
    private bool _buttonClosePressed;

    public override void OpenWindow()
	{
		base.OpenWindow();
		
		AudioAssistant.Instance.FadeMusic(3f, 0.5f, 3f);
		AudioAssistant.Instance.Shot("StepsOver", 0f);

		MonoSingleton<HUDController>.Instance.HideHUD();
		MonoSingleton<HUDController>.Instance.ShowAlice(animated: false, careBoosters: false);
	}

	public override void OnWindowStateChanged()
	{
		base.OnWindowStateChanged();

		// The lose sound and the tutorial check run when the state becomes Open, not when
		// OpenWindow is called.
		if (CurrentState == WindowState.Open)
		{
            if (AudioManager.HasInstance) AudioManager.Instance.PlayDefaultUISound(AudioClipType.GirlLose);
            GameController.Instance.FUE.TryShowFUEConditionsByName("dc_out_of_moves", true, null);
            return;
		}
        else if (_buttonClosePressed && CurrentState == WindowState.Closed)
        {
            // Reset before the next window opens, so a later close does not open it again.
            _buttonClosePressed = false;

            UITryLevelAgainWindow window = UIMainController.Instance.GetWindow<UITryLevelAgainWindow>("TryLevelAgain");
            window.SetData(GameController.Instance.GetMatch3Level());
            window.OpenWindow();
        }
    }

    public override void TryCloseWindowByEscapeButton()
    {
        ButtonCloseAction();
    }

    public UIOutOfMovesWindow SetData(CollectingProgressData[] progress, int failNumber)
	{
		foreach (Transform item in TaskItemsContainer)
		{
			Destroy(item.gameObject);
		}

        foreach (Transform item in _losePointsParent)
        {
            Destroy(item.gameObject);
        }

        CoinsCount.text = string.Empty;

        if (GameController.Instance.IsUserReadyForTournaments())
        {
            var lost_tPoints = Instantiate<GameObject>(LoseTPointsItemTemplate, _losePointsParent, false);
            var lost_text = lost_tPoints.GetComponent<UICollectTaskInfo>().SpecialText;
            lost_text.text = SessionAssistant.logic.TournamentPoints.ToString();
        }

        foreach (CollectingProgressData item in progress)
		{
            // Entries with a negative id get no row.
            if(item.id >= 0)
            {
                var taskItemContainer = Instantiate(TaskItemTemplate, TaskItemsContainer, false);
                taskItemContainer.GetComponent<UICollectTaskInfo>().SetIcon(item.id);
                taskItemContainer.GetComponent<UICollectTaskInfo>().SetData(item.collected, item.need);
            }
		}

		GameSettings gameSettings = ResourceManager.GetGameSettings();
		if (gameSettings.FailMoveSO != null)
		{
			// Clamps into the table; for example, with 3 deals a fail number of 5 picks deal 2 and
			// -1 picks deal 0.
			failNumber = Mathf.Clamp(failNumber, 0, gameSettings.FailMoveSO.GetItems().Length - 1);
			_actualDeal = gameSettings.FailMoveSO.GetItems()[failNumber];

			// Broom is filled from HammerCount and MixAndDouble from LightningCount; the switch
			// below gives them the hammer and lightning icons.
			_boostersData = new System.Collections.Generic.Dictionary<BoosterType, int>
			{
				{BoosterType.Bomb, _actualDeal.BombsCount},
				{BoosterType.Dynamite, _actualDeal.DynamiteCount},
				{BoosterType.Broom, _actualDeal.HammerCount},
				{BoosterType.Warhead, _actualDeal.WarheadsCount},
				{BoosterType.MixAndDouble, _actualDeal.LightningCount}
			};

			foreach (Transform item in BoostersContainer)
			{
				Destroy(item.gameObject);
			}

			// The plus sign stays hidden unless at least one booster with a positive count is
			// shown.
			Plus.SetActive(false);

			if (_actualDeal.moves > 0)
			{
				MovesInBonusCount.text = "+" + _actualDeal.moves;
			}
			else
			{
				MovesInBonusCount.text = string.Empty;
			}

			foreach (KeyValuePair<BoosterType, int> item in _boostersData.Where(b => b.Value > 0))
			{
				GameObject booster = Instantiate(BoosterPrefab, BoostersContainer, false);
				UIBoosterInFail boosterInFail = booster.GetComponent<UIBoosterInFail>();
				// A count of 1 shows no number, while a count of 3 shows "3".
				boosterInFail.Label.text = item.Value <= 1 ? string.Empty : item.Value.ToString();

				if (!Plus.activeSelf)
				{
					Plus.SetActive(true);
				}

				switch (item.Key)
				{
					case BoosterType.Bomb:
					{
						boosterInFail.Image.sprite = BombIcon;
						break;
					}
					case BoosterType.MixAndDouble:
					{
						boosterInFail.Image.sprite = LightningIcon;
						break;
					}
					case BoosterType.Warhead:
					{
						boosterInFail.Image.sprite = WarheadsIcon;
						break;
					}
					case BoosterType.Dynamite:
					{
						boosterInFail.Image.sprite = DynamiteIcon;
						break;
					}
					case BoosterType.Broom:
					{
						boosterInFail.Image.sprite = HammerIcon;
						break;
					}
				}
			}

			// With a price of 0, the coins text stays empty from the reset above.
			if (_actualDeal.price > 0)
			{
				CoinsCount.text = _actualDeal.price.ToString();
			}
		}

		return this;
	}

	/// <summary>
	/// Call after SetData: in tutorial mode this replaces the coins text that SetData wrote with a
	/// localized tutorial line.
	/// </summary>
	public void SetFUEMode(bool value)
	{
		_fueMode = value;

		if (_fueMode)
		{
			CoinsCount.text = Language.Get(FueTextKey, "Common");
		}
	}

	public void ButtonPlayAction()
	{
		// Clicks during the close animation are ignored, so the deal cannot be applied twice.
		if (CurrentState == WindowState.CloseAnimation)
		{
			return;
		}
        
		if (GameController.HasInstance)
		{
			// Tutorial mode grants the deal without spending coins.
			if (_fueMode || GameController.Instance.TrySpendCoins(_actualDeal.price, false))
			{
                ExtraBundle bundle = new ExtraBundle
                {
                    MovesCount = _actualDeal.moves,
                    BombsCount = _actualDeal.BombsCount,
                    LightningCount = _actualDeal.LightningCount,
                    DynamiteCount = _actualDeal.DynamiteCount,
                    WarheadsCount = _actualDeal.WarheadsCount,
                    HammerCount = _actualDeal.HammerCount,
                };

				SessionAssistant.logic.ApplyGoods(bundle);

				MonoSingleton<HUDController>.Instance.HideAlice(false);
                _buttonClosePressed = false;
				CloseWindow();
                SessionAssistant.logic.AnalyticsCollector.OnTurnsRefill(_actualDeal, _fueMode);
            }
			else
			{
				// Not enough coins: opens the bank popup above this window and shows the character
				// again when that popup reports back.
				UIBankPopup window = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
				window.OpenPopup(x =>
				{
					MonoSingleton<HUDController>.Instance.ShowAlice(animated: false, careBoosters: false);
				});
                window.BringToTheForeground();
				window.SetSource(AnalyticsUtils.GetLevelSourceTypeId(), "out_of_moves", AnalyticsUtils.GetChallengeId());
                window.HideHUDAndShowOnClose();

                MonoSingleton<HUDController>.Instance.HideAlice(false);
			}
		}
	}

    public void ButtonCloseAction()
	{
		if (CurrentState == WindowState.CloseAnimation)
		{
			return;
		}

		// In tutorial mode the player cannot give up, so close and escape do nothing.
		if (_fueMode)
		{
			return;
		}

		// Reports the fail and ends the level and session, then sets the flag before CloseWindow
		// so the Closed state opens the try-again window.
		SessionAssistant.logic.AnalyticsCollector.OnLevelFail();
		LevelLoadController.Instance.OnLevelEnd(false);
		SessionAssistant.Instance.EndSession();
		GameController.Instance.LoseMatch3Level("window out of moves");

        _buttonClosePressed = true;
        CloseWindow();
	}
}
