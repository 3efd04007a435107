/*
 * Failure window for a level sequence. Opening shows the sequence position and a pluralized task
 * text, refreshes boosters and the HUD, plays the lose sounds and updates the ad button. Retry
 * restarts the whole sequence when a heart remains. Otherwise it opens the more-lives dialog, and
 * this window reopens silently from that dialog's callback. Every close clears selected boosters,
 * and Escape and the close button also quit the match-3 level.
 */
using Match3Engine;
using TMPro;
using UnityEngine;

public class UITrySequenceAgainWindow : UIPreLevelWindow
{
    public TMP_Text TitleText;
    public TMP_Text TaskText;

    [SerializeField]
    GameObject _watchAdElement;


    public TMP_Text TitleTextElement
    {
        set
        {
            TitleText = value;
        }
    }

    public override void OpenWindow()
    {
        base.OpenWindow();

        MonoSingleton<AudioAssistant>.Instance.FadeMusic(3f, 0.5f, 3f);
        MonoSingleton<AudioAssistant>.Instance.Shot("YouLose", 0f);
        // The localized format receives the current sequence number and the sequence length as its
        // two arguments.
        TitleText.text = string.Format(Language.Get("PopupTitle.LevelSeq"),
            MonoSingleton<LevelLoadController>.Instance.CurrSequenceNum,
            MonoSingleton<LevelLoadController>.Instance.CurrSequenceLength);

        int levelLength = MonoSingleton<LevelLoadController>.Instance.CurrSequenceLength;
        // The sequence length both selects the plural form and fills the format. For example, 3
        // picks the form for three and inserts 3.
        TaskText.text = string.Format(LocalizationUtils.GetPluralized("Level_failed_skins", "Match3", levelLength), levelLength);

        _buyBoostersPanel.UpdateBoosters();

        MonoSingleton<HUDController>.Instance.ShowOnlyInventory();
        MonoSingleton<HUDController>.Instance.BringAliceToTheForeground();

        if(MonoSingleton<AudioManager>.HasInstance) {
            MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(AudioClipType.GirlMinusLife);
        }
        
        UpdateWatchAdElement();
    }

    public override void CloseWindow()
    {
        // The HasInstance guard keeps CloseWindow from touching a missing GameController. On the
        // ButtonCloseAction path, boosters are cleared twice.
        if (MonoSingleton<GameController>.HasInstance) {
            MonoSingleton<GameController>.Instance.ClearSelectedBoosters();
        }
        MonoSingleton<HUDController>.Instance.HideOnlyInventory();

        base.CloseWindow();
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        switch(args.eventType) {
            case UIEventType.AdsUpdated: {
                UpdateWatchAdElement();
                break;
            }
            case UIEventType.BoostersUpdated: {
                _buyBoostersPanel.UpdateBoosters();
                break;
            }
        }
    }

    public override void TryCloseWindowByEscapeButton()
    {
        ButtonCloseAction();
    }

    public void ButtonRetryAction()
    {
        // Unlike the single-level window, there is no close-animation guard, and retry restarts
        // the sequence instead of a single level.
        if(MonoSingleton<GameController>.Instance.GetHearts() >= 1) {
            MonoSingleton<HUDController>.Instance.HideAlice(true);
            MonoSingleton<HUDController>.Instance.HideAlice(false);
            MonoSingleton<HUDController>.Instance.HideInventory();
            MonoSingleton<LevelLoadController>.Instance.RestartLevelSequence();

            CloseWindow();
        }
        else {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("MoreLivesDialog", c => OpenWindowSilent());

            CloseWindow();
        }
    }

    private void OpenWindowSilent()
    {
        // Activates the object and switches straight to Open, bypassing both this override and the
        // base OpenWindow.
        gameObject.SetActive(true);
        SwitchState(WindowState.Open);

        _buyBoostersPanel.UpdateBoosters();
        MonoSingleton<HUDController>.Instance.ShowOnlyInventory();
    }

    public void ButtonCloseAction()
    {
        MonoSingleton<GameController>.Instance.ClearSelectedBoosters();
        MonoSingleton<GameController>.Instance.QuitMatch3Level();

        CloseWindow();
    }

    public void WatchAd()
    {
        IAdUnit adUnit;
        // Shows a lost-life ad only if a unit is available at the moment of the press.
        if(MonoSingleton<GameController>.Instance.Ads.IsAdAvailable(AdLocation.LostOneLife, out adUnit)) {
            MonoSingleton<GameController>.Instance.Ads.ShowAd(adUnit, AdLocation.LostOneLife);
        }
    }

    public void UpdateWatchAdElement()
    {
        if(_watchAdElement != null) {
            _watchAdElement.SetActive(ShouldDisplayWatchAd());
        }
    }

    private bool ShouldDisplayWatchAd()
    {
        // The placement must be allowed before availability is checked.
        if (!MonoSingleton<GameController>.Instance.Ads.ShouldDisplay(AdLocation.LostOneLife)) {
            return false;
        }

        return MonoSingleton<GameController>.Instance.Ads.IsAdAvailable(AdLocation.LostOneLife);
    }
}
