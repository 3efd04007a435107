/*
 * Popup for a completed chapter that first shows a coin panel and then an area-restored panel.
 * SetData stores the chapter id, decides whether a share button or an OK button is shown, and
 * reports an analytics event. When the window reaches Opened, the inherited callback is told the
 * popup was accepted, and the coin animation runs from startPointOfCoinAnim, switching panels when
 * it ends. A posted social share closes the window; closing stops the animation, restores the game
 * window's bottom elements and reports another analytics event.
 */
using System.Linq;
using Assets.Scripts.Quests;
using UnityEngine;

public class UIChapterCompletedRewardPopup : UIBaseMailPopup
{
    [SerializeField] private GameObject _shareButton;
    [SerializeField] private GameObject okButton;
    [SerializeField] private GameObject _goMoney;
    [SerializeField] private GameObject _goAreaRestored;
    private string _chapterId;

    protected override void CreateWindow()
    {
        base.CreateWindow();
        // _chapterId is still null when the window is created, so this shows the OK button;
        // SetData rechecks once an id is known.
        UpdateShareButton();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        UIGameWindow window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        window.HideBottomElements(UIAnimationMode.Default);

        SwitchMoney(true);
    }

    public override void OnWindowStateChanged()
    {
        if (CurrentState == UIBaseWindow.WindowState.Opened)
        {
            // The callback is cleared after use so it fires at most once per assignment.
            _callback?.Invoke(new PopupCallbackParameters() { CallbackType = PopupCallbackType.Accepted });
            _callback = null;

            var coinsReward = GetCurrentCoinsReward();
            // Without a coin reward the money panel stays visible, since only the animation's
            // completion switches to the area-restored panel.
            if (coinsReward != null)
            {
                MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(coinsReward, startPointOfCoinAnim, null,
                    () => SwitchMoney(false));
            }
        }
    }

    public override void CloseWindow()
    {
        var gameUI = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        MonoSingleton<RewardAnimController>.Instance.KillRewardAnimation();
        
        gameUI.ShowBottomElements();
        base.CloseWindow();
        
        // Analytics run only when that singleton exists.
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent(_chapterId,
                TutorialStepEvent.ChapterComplete.CompleteShow);
        }
    }

    private void UpdateShareButton()
    {
        // Sharing needs both a chapter id and a share type the social controller reports as
        // available; otherwise only OK is offered.
        var active = _chapterId != null && MonoSingleton<SocialController>.Instance.IsShareAvailable(SocialShareType.LocationCompleted);
        _shareButton.SetActive(active);
        okButton.SetActive(!active);
    }

    public void SetData(string chapterId)
    {
        _chapterId = chapterId;
        UpdateShareButton();
        
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent(_chapterId,
                TutorialStepEvent.ChapterComplete.Share);
        }
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        switch (args.eventType)
        {
            case UIEventType.SocialPostShared:
                CloseWindow();
                break;
        }
    }

    public void OnShareButtonClick()
    {
        var socialShareType = SocialShareType.LocationCompleted;
        if (!MonoSingleton<SocialController>.Instance.IsShareAvailable(socialShareType))
        {
            return;
        }

        var chapters = MonoSingleton<QuestSystem>.Instance.Chapters;
        // A chapter missing from the quest system is logged and sharing is skipped.
        if (!chapters.ContainsKey(_chapterId))
        {
            Debug.LogError("can't find chapter id ");
            return;
        }

        // The chapter's LocationIndex is sent as text with the share.
        int restoreCount = chapters.FirstOrDefault(x => x.Key.Equals(_chapterId)).Value.LocationIndex;

        MonoSingleton<SocialController>.Instance.ShareNative(socialShareType, restoreCount.ToString());
    }

    private void SwitchMoney(bool value)
    {
        // True shows the money panel, false the area-restored panel.
        _goMoney.SetActive(value);
        _goAreaRestored.SetActive(!value);
    }
}
