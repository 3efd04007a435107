/*
 * Asks the player whether to abandon a running level, showing task progress and any tournament
 * points that would be lost. The heart display depends on whether quitting costs a heart. Play
 * continues the session. Close reports the fail and loses the level; once the close finishes, it
 * opens the try-again window if at least one heart remains, or else queues a no-lives offer for
 * the garden and quits. In sequence mode, the level is quit at once.
 */
using UnityEngine;
using Match3Engine;
using static Match3Engine.CollectLevelLogic;

[UIWindow("QuitMatch3Window",false,UILayer.UpperWindow, "Match3Game")]
public class UIQuitMatch3Window : UIBaseWindow
{
	public GameObject ContentText;
	public GameObject TaskItemTemplate;
	public Transform TaskItemsContainer;
	public TMPro.TMP_Text LabelDescription;
    public GameObject LoseTPointsItemTemplate;

    [SerializeField] private RectTransform _losePointsParent = null;
    [SerializeField] private GameObject _goBrokenHeart = null;
    [SerializeField] private GameObject _goInfiniteLives = null;

    private bool _buttonClosePressed;

    public override void OpenWindow()
	{
		base.OpenWindow();
		// The content text shows only outside sequence modes.
		ContentText.SetActive(LevelLoadController.Instance.SequenceMode == LevelSequenceMod.None);
        // When no heart can be taken, the description is blank and the infinite-lives marker shows
        // instead of the broken heart.
        bool brokenHeart = GameController.Instance.CanSubstractHeart();

        LabelDescription.text = !brokenHeart ? string.Empty : Language.Get("LevelQuitWindow.Description", "Match3");

        _goBrokenHeart.SetActive(brokenHeart);
        _goInfiniteLives.SetActive(!brokenHeart);

		MonoSingleton<HUDController>.Instance.ShowInventory();
		MonoSingleton<HUDController>.Instance.HideHUD();
		MonoSingleton<HUDController>.Instance.ShowAlice(animated: false, careBoosters: false);
	}

	public override void CloseWindow()
	{
		// Task rows are cleared on close, and SetData clears them again before refilling.
		foreach (Transform item in TaskItemsContainer)
		{
			Destroy(item.gameObject);
		}
		
		base.CloseWindow();
	}

	public override void OnWindowStateChanged()
	{
		base.OnWindowStateChanged();

		// Runs only after a close started by the close button; ButtonPlayAction clears the flag.
		if (_buttonClosePressed && CurrentState == WindowState.Closed)
		{
			if (GameController.Instance.GetHearts() >= 1)
			{
				UITryLevelAgainWindow window = UIMainController.Instance.GetWindow<UITryLevelAgainWindow>("TryLevelAgain");
				window.SetData(GameController.Instance.GetMatch3Level());
				window.OpenWindow();
			}
			else
			{
				CheckForNoLivesSpecialOffer();
				GameController.Instance.QuitMatch3Level();
			}
		}
	}

    public override void TryCloseWindowByEscapeButton()
    {
        ButtonCloseAction();
    }

    public void ButtonPlayAction()
	{
		if (GameController.HasInstance)
		{
			SessionAssistant.Instance.ContinueSession();
            _buttonClosePressed = false;
            CloseWindow();
		}
	}

	public void SetData(CollectingProgressData[] collectingData)
	{
		foreach (Transform item in TaskItemsContainer)
		{
			Destroy(item.gameObject);
		}

        foreach (Transform item in _losePointsParent)
        {
            Destroy(item.gameObject);
        }

        if (GameController.Instance.IsUserReadyForTournaments())
        {
            var lost_tPoints = Instantiate<GameObject>(LoseTPointsItemTemplate, _losePointsParent, false);
            var lost_text = lost_tPoints.GetComponent<UICollectTaskInfo>().SpecialText;
            lost_text.text = SessionAssistant.logic.TournamentPoints.ToString();
        }

        // Unlike the out-of-moves window, every entry gets a row, whatever its id.
        foreach (CollectingProgressData item in collectingData)
		{
			var taskItemContainer = Instantiate(TaskItemTemplate, TaskItemsContainer, false);
			taskItemContainer.GetComponent<UICollectTaskInfo>().SetIcon(item.id);
			taskItemContainer.GetComponent<UICollectTaskInfo>().SetData(item.collected, item.need);
		}
	}

	public void ButtonCloseAction()
	{
        // The flag is set before CloseWindow so that the Closed state change sees it.
        _buttonClosePressed = true;
        CloseWindow();

        SessionAssistant.logic.AnalyticsCollector.OnLevelFail();
        LevelLoadController.Instance.OnLevelEnd(false);

        // Sequence levels lose and quit right here, while other levels end the session and leave
        // the next step to the Closed handler.
        if (LevelLoadController.Instance.IsSequenceModeSequence())
        {
            GameController.Instance.LoseMatch3Level("window quit match3 seq level");
            GameController.Instance.QuitMatch3Level();
        }
        else
        {
            SessionAssistant.Instance.EndSession();
            GameController.Instance.LoseMatch3Level("window quit match3 level");
        }
    }

    private void CheckForNoLivesSpecialOffer()
    {
        // The offer is queued only when there are zero hearts and no boosters, and it shows when
        // the garden loads.
        if (GameController.Instance.GetHearts() > 0) return;

        if (GameController.Instance.IsAnyBoosterExists()) return;

        GameController.Instance.AddActionOnGardenLoad(ShowNoLivesSpecialOffer);
    }

    private void ShowNoLivesSpecialOffer()
    {
        SourceParameters sourceParameters = new SourceParameters
        {
            sourceTypeId = AnalyticsUtils.GetLevelSourceTypeId(),
            sourceId = "special_offer",
            itemId = AnalyticsUtils.GetChallengeId()
        };
        GameController.Instance.SpecialOffers.ShowRandomSpecialOffer(SpecialOfferLocation.NoLives, sourceParameters);
    }
}
