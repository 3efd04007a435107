/*
 * Handles the lose screen of a collect level. SetData lists each task's progress, the tournament
 * points at stake and the coin price of the lizard buy-back deal. Play spends that price to return
 * lizards, or opens the bank popup when coins fall short. Close records the level as failed and
 * lost, then offers a retry if hearts remain or quits the level. Closing the window clears the
 * task list and resets the price text.
 */
using Match3Engine;
using UnityEngine;

public class UILizardRunAwayWindow : UIBaseWindow
{
    public Transform TaskItemsContainer;
    public TMPro.TMP_Text CoinsCount;
    public GameObject TaskItemTemplate;

	[SerializeField] public GameObject _losePointsTemplate = null;
	[SerializeField] private RectTransform _losePointsParent = null;

	public override void OpenWindow()
	{
		base.OpenWindow();
		MonoSingleton<Match3Engine.AudioAssistant>.Instance.FadeMusic(3f, 0.5f, 3f);
		MonoSingleton<Match3Engine.AudioAssistant>.Instance.Shot("StepsOver");

		MonoSingleton<HUDController>.Instance.HideHUD();
		MonoSingleton<HUDController>.Instance.ShowAlice(false);
	}

    public override void CloseWindow()
    {
        // Task items are removed here and again in SetData, while the lose-points item is removed
        // only by SetData.
        foreach (Transform tr in TaskItemsContainer)
        {
            Destroy(tr.gameObject);
        }
        CoinsCount.text = "0";
        base.CloseWindow();
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();

        if (CurrentState == WindowState.Opened &&  MonoSingleton<AudioManager>.HasInstance)
        {
            MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(AudioClipType.GirlLose);
        }
    }

    public override void TryCloseWindowByEscapeButton()
    {
        ButtonCloseAction();
    }
	
    public UILizardRunAwayWindow SetData(CollectLevelLogic.CollectingProgressData[] progress)
    {
        foreach (Transform tr in TaskItemsContainer)
        {
            Destroy(tr.gameObject);
        }

		foreach (Transform tr in _losePointsParent)
		{
			Destroy(tr.gameObject);
		}
		// The points line appears only for users ready for tournaments and shows the session
		// logic's TournamentPoints.
		if (MonoSingleton<GameController>.Instance.IsUserReadyForTournaments())
		{
			var pointsItem = Instantiate(_losePointsTemplate, _losePointsParent, false);
			var losePointsInfo = pointsItem.GetComponent<UICollectTaskInfo>();
			losePointsInfo.SpecialText.text = Match3Engine.SessionAssistant.logic.TournamentPoints.ToString();
		}

		foreach (CollectLevelLogic.CollectingProgressData pd in progress)
        {
            // Entries with a negative id get no item.
            if (pd.id >= 0)
            {
                var progressItem = Instantiate(TaskItemTemplate, TaskItemsContainer, false);
                var info = progressItem.GetComponent<UICollectTaskInfo>();
                info.SetIcon(pd.id);
                info.SetData(pd.collected, pd.need);
            }
        }

		// The price comes from game settings, and ButtonPlayAction spends and reports the same
		// value.
		CoinsCount.text = ResourceManager.GetGameSettings().lostLizardDealPrice.ToString();

		return this;
    }

    public void ButtonPlayAction()
    {
        if (MonoSingleton<GameController>.HasInstance)
        {
            // On success, five lizards return through ApplyGoods, the window closes and the spent
            // price is reported to analytics.
            if (MonoSingleton<GameController>.Instance.TrySpendCoins(ResourceManager.GetGameSettings().lostLizardDealPrice, false))
            {
				SessionAssistant.logic.ApplyGoods(new ReturnLizards() { Count = 5 });
                MonoSingleton<HUDController>.Instance.HideAlice(false);
                CloseWindow();

				SessionAssistant.logic.AnalyticsCollector.OnReturnLizard(ResourceManager.GetGameSettings().lostLizardDealPrice);
            }
            else
            {
				// When coins fall short, the bank popup opens in front with an empty callback and
				// an analytics source, and this window stays open behind it.
				UIBankPopup bankPopup = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");

				bankPopup.OpenPopup(x => { });
				bankPopup.BringToTheForeground();
				bankPopup.SetSource(AnalyticsUtils.GetLevelSourceTypeId(), "ballons_fly_away", AnalyticsUtils.GetChallengeId());
				bankPopup.HideHUDAndShowOnClose();
                MonoSingleton<HUDController>.Instance.HideAlice(false);
            }
        }
    }

    public void ButtonCloseAction()
    {
        // The order is: report the fail, record the level end and the session end, mark the level
        // lost, then close the window. Hearts are read only after LoseMatch3Level has run.
        Match3Engine.SessionAssistant.logic.AnalyticsCollector.OnLevelFail();
        Match3Engine.LevelLoadController.Instance.OnLevelEnd(false);
        Match3Engine.SessionAssistant.Instance.EndSession();
        MonoSingleton<GameController>.Instance.LoseMatch3Level("window lizard run away");
        CloseWindow();

        // With at least one heart, a retry window for the current level opens; with none, the
        // match-3 level is quit.
        if (MonoSingleton<GameController>.Instance.GetHearts() >= 1)
        {
            UITryLevelAgainWindow win = UIMainController.Instance.GetWindow<UITryLevelAgainWindow>("TryLevelAgain");
            win.SetData(MonoSingleton<GameController>.Instance.GetMatch3Level());
            win.OpenWindow();
        }
        else
        {
            MonoSingleton<GameController>.Instance.QuitMatch3Level();
        }
        
    }
}
