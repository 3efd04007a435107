/// <summary>
/// Popup asking the player to share a completed level: the share button opens native sharing, and a
/// SocialPostShared event or any close invokes the stored callback with a None result before
/// closing.
/// </summary>
public class UIShareMotivationPopup : UIPopupWindow {
    public override void ReceiveUIEvents(UIEventsArgs args) {
        var eventType = args.eventType;
        if (eventType != UIEventType.SocialPostShared) {
            return;
        }
        CloseWindow();
    }

    public override void CloseWindow() {
        if (_callback != null) {
            _callback(new PopupCallbackParameters {CallbackType = PopupCallbackType.None});
        }
        base.CloseWindow();
    }

    public void OnShareButtonClick() {
        var lvlNum = (MonoSingleton<GameController>.Instance.GetMatch3Level() - 1).ToString();
        MonoSingleton<SocialController>.Instance.ShareNative(SocialShareType.LevelCompleted, string.Empty);
    }
}
