/*
 * Failure window for a single level. Opening dims the music, plays the lose sound, and shows a
 * normal or infinity heart depending on whether a heart can be taken. It also refreshes boosters,
 * the HUD and the complexity star, and shows the ad button only when that ad placement is allowed
 * and available. Retry reloads the level if at least one heart remains. Otherwise it opens the
 * more-lives dialog and closes, then reopens silently from that dialog's callback. Close and
 * Escape quit the match-3 level, and ads and booster changes arrive through ReceiveUIEvents.
 */
using Match3Engine;
using TMPro;
using UnityEngine;

public class UITryLevelAgainWindow : UIPreLevelWindow
{
    /// <summary>
    /// Write-only setter that replaces the label SetData fills with the level title.
    /// </summary>
    public TMP_Text TitleTextElement
    {
        set
        {
            _levelNum = value;
        }
    }
    [SerializeField]
    TMP_Text _levelNum;
    [SerializeField]
    GameObject _heartImg;
    [SerializeField]
    GameObject _infinityHeartImg;
    [SerializeField]
    Gradient _gradient;
    [SerializeField]
    TMP_Text _descriptionText;
    [SerializeField]
    GameObject _watchAdElement;

    public override void OpenWindow()
    {
        base.OpenWindow();

        MonoSingleton<AudioAssistant>.Instance.FadeMusic(3f, 0.5f, 3f);
        MonoSingleton<AudioAssistant>.Instance.Shot("YouLose", 0f);

        // When no heart can be taken, the heart icon and description are hidden, and the infinity
        // heart and the gradient are enabled.
        bool canSubstructHeart = MonoSingleton<GameController>.Instance.CanSubstractHeart();
        _heartImg.SetActive(canSubstructHeart);
        if(_gradient) _gradient.enabled = !canSubstructHeart;
        _infinityHeartImg.SetActive(!canSubstructHeart);
        _descriptionText.text = !canSubstructHeart ? string.Empty : Language.Get("TryLevelAgainWindow.Description");

        _buyBoostersPanel.UpdateBoosters();

        MonoSingleton<HUDController>.Instance.HideHUD();
        MonoSingleton<HUDController>.Instance.ShowOnlyInventory();
        MonoSingleton<HUDController>.Instance.BringAliceToTheForeground();

        int currentLevel = MonoSingleton<GameController>.Instance.GetMatch3Level();
        int levelComplexity = MonoSingleton<LevelLoadController>.Instance.GetLevelСomplexity(currentLevel);
        // The complexity star shows only when the current level's complexity is above zero.
        _complexityStarElement.SetActive(levelComplexity > 0);
        
        UpdateWatchAdElement();
    }

    public override void CloseWindow()
    {
        MonoSingleton<HUDController>.Instance.HideOnlyInventory();

        base.CloseWindow();
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();

        // The lose-life sound plays on reaching Open, and only if an AudioManager exists.
        if(CurrentState == WindowState.Open && MonoSingleton<AudioManager>.HasInstance) {
            MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(AudioClipType.GirlMinusLife);
        }
    }

    public override void TryCloseWindowByEscapeButton()
    {
        ButtonCloseAction();
    }

    public void SetData(int levelNum)
    {
        LevelSequenceMod sequenceMod = MonoSingleton<LevelLoadController>.Instance.SequenceMode;

        switch(sequenceMod) {
            // Infinity mode shows the infinity icon with an empty title. Every other mode formats
            // the localized level title with levelNum.
            case LevelSequenceMod.InfinityMode: {
                    _levelNum.text = string.Empty;
                    _infinityIcon.SetActive(true);

                    break;
                }
            default: {
                    _infinityIcon.SetActive(false);
                    _levelNum.text = string.Format(Language.Get("PopupTitle.Level"), levelNum);

                    break;
                }
        }
    }

    public void ButtonRetryAction()
    {
        // Ignores presses during the closing animation, so a second tap cannot load the level or
        // quit twice.
        if(CurrentState == WindowState.CloseAnimation) {
            return;
        }

        if(MonoSingleton<GameController>.Instance.GetHearts() >= 1) {
            int levelNum = LevelLoadController.CurrentLevel;

            // Infinity and FUE modes reload through LoadCurrLevel. Other modes load
            // LevelLoadController.CurrentLevel by number; the number given to SetData is used only
            // for the title.
            switch(MonoSingleton<LevelLoadController>.Instance.SequenceMode) {
                case LevelSequenceMod.InfinityMode:
                case LevelSequenceMod.FUEMode: {
                         MonoSingleton<LevelLoadController>.Instance.LoadCurrLevel();
                        break;
                    }
                default: {
                         MonoSingleton<LevelLoadController>.Instance.LoadLevel(levelNum);
                        break;
                    }
            }

            MonoSingleton<FieldCamera>.Instance.ShowField();
            MonoSingleton<HUDController>.Instance.HideAlice(true);
            MonoSingleton<HUDController>.Instance.HideAlice(false);
            MonoSingleton<HUDController>.Instance.HideInventory();
            MonoSingleton<HUDController>.Instance.ShowHUD();

            CloseWindow();
        }
        else {
            // The callback reopens this window through OpenWindowSilent, which skips the music,
            // sounds, heart icons and ad refresh done by OpenWindow.
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("MoreLivesDialog", c => OpenWindowSilent());

            CloseWindow();
        }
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

    /// <summary>
    /// Calls the base OpenWindow directly, bypassing this class's override.
    /// </summary>
    private void OpenWindowSilent()
    {
        base.OpenWindow();

        _buyBoostersPanel.UpdateBoosters();
        MonoSingleton<HUDController>.Instance.ShowOnlyInventory();
    }

    public void ButtonCloseAction()
    {
        if(CurrentState == WindowState.CloseAnimation) {
            return;
        }

        // Clears selected boosters before quitting the level.
        MonoSingleton<GameController>.Instance.ClearSelectedBoosters();
        MonoSingleton<GameController>.Instance.QuitMatch3Level();

        CloseWindow();
    }

    public void WatchAd()
    {
        IAdUnit adUnit;
        // Shows an ad only when a lost-life ad unit is available at the moment of the press;
        // otherwise the press does nothing.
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
        // Two checks in order: the placement must be allowed to display, then an ad must be
        // available.
        if(!MonoSingleton<GameController>.Instance.Ads.ShouldDisplay(AdLocation.LostOneLife)) {
            return false;
        }

        return MonoSingleton<GameController>.Instance.Ads.IsAdAvailable(AdLocation.LostOneLife);
    }
}
