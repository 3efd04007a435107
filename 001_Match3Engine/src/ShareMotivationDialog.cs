/*
 * Dialog that starts a native share of a completed level and closes itself when the
 * SocialPostShared UI event arrives.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class ShareMotivationDialog : BaseDialog
{
    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        switch (args.eventType)
        {
            case UIEventType.SocialPostShared:
                Close();
                break;
        }
    }
    
    public override void Close()
    {
        // OnClose listeners get a None callback, invoked before base.Close runs; a null OnClose is
        // skipped.
        OnClose?.Invoke(new PopupCallbackParameters
        {
            CallbackType = PopupCallbackType.None
        });

        base.Close();
    }
    
    public void OnShareButtonClick()
    {
        MonoSingleton<SocialController>.Instance.ShareNative(SocialShareType.LevelCompleted, string.Empty);
    }
}
