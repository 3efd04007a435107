/*
 * Level-complete popup for level sequences. On open it fills in the sequence progress and a daily
 * challenge countdown, copies the coin and star counters, and puts the HUD into a reduced state.
 * Reaching the Opened state shows the tournament panel filled by SetData, and reaching Closed
 * loads the next level of the sequence.
 */
using DevToDev.Analytics;
using DG.Tweening;
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISeqLevelCompleteWindow : UIBaseWindow
{
    [SerializeField] private UIM3TournamentPanel _m3TournamentPanel;
    
    public TMP_Text LevelNum;
    public TMP_Text TaskText;
    public TMP_Text timerText;
    public GameObject timer;

    #region Actions
    public override void OpenWindow ( )
    {
        base.OpenWindow();
        // Infinity mode skips the progress title, the remaining count and the timer.
        if (LevelLoadController.Instance.SequenceMode != LevelSequenceMod.InfinityMode)
        {
            LevelNum.text = string.Format(Language.Get("PopupTitle.LevelSeq", "Match3"), LevelLoadController.Instance.CurrSequenceNum, LevelLoadController.Instance.CurrSequenceLength);
            // This counts the levels left in the sequence: a length of 5 and a current number of 2
            // give 3, which feeds the pluralized text.
            int resNum = LevelLoadController.Instance.CurrSequenceLength - LevelLoadController.Instance.CurrSequenceNum;
            TaskText.text = string.Format(LocalizationUtils.GetPluralized("Level_completed_skins", "Match3", resNum), resNum);
            DailyChallenge DC = MonoSingleton<GameController>.Instance.DailyChallenges.GetCurrentPlayingChallenge();
            if (!DC.Expired)
            {
                // The updater refreshes the countdown every second from the challenge's seconds
                // left.
                timerText.GetComponent<UIUpdater>().StartUpdater(() => { UpdateTimer(DC.GetSecondsLeft()); }, 1f);
                timer.SetActive(true);
            }
            else
                timer.SetActive(false);
        }
        // The counters are copied before the HUD is hidden. The inventory and Alice stay visible,
        // and the HUD buttons stay disabled until ButtonContinueAction restores them.
        HUDController.Instance.coinsCountTextElement.text = GameController.Instance.GetCoins().ToString();
        HUDController.Instance.starsCounterTextElement.text = GameController.Instance.GetStars().ToString();
        HUDController.Instance.HideHUD();
        HUDController.Instance.ShowInventory();
        HUDController.Instance.ShowAlice(true,false);
        HUDController.Instance.DisableButtons();
    }

    public void SetData(LevelFinishData levelFinishData, int finishedLevel)
    {
        _m3TournamentPanel.SetData(levelFinishData, finishedLevel);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
    }

    private void UpdateTimer(int endTournamentTime)
    {
        timerText.text = TextUtils.SecondsToText(endTournamentTime);
    }

    public void ButtonContinueAction()
    {
        HUDController.Instance.HideAlice(true);
        HUDController.Instance.HideInventory();
        HUDController.Instance.EnableButtons();
        CloseWindow();
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();
        // This runs on any transition to Closed, whichever button started the close.
        if (CurrentState == WindowState.Closed)
            LevelLoadController.Instance.LoadNextLevelFromSequence();
        else if (CurrentState == WindowState.Opened)
        {
            _m3TournamentPanel.ShowPanel(false, true);
        }
    }

    public void ButtonCloseAction()
    {
        // The session ends before the window closes, and then the sequence retry window opens.
        SessionAssistant.Instance.EndSession();
        CloseWindow();
        var window = UIMainController.Instance.GetWindow<UITrySequenceAgainWindow>("TrySequenceAgain");
        window.OpenWindow();
    }

    #endregion

    public UIM3TournamentPanel GetM3TournamentPanel()
    {
        return _m3TournamentPanel;
    }
}
