/*
 * Dialog that closes itself as soon as the friends platform reports a Facebook login, whatever the
 * result, subscribing on open and unsubscribing on close.
 */
using UnityEngine;

public class FacebookBackgroundDialog : BaseDialog
{
    protected override void OnOpen(params object[] param)
    {
        MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin += CloseFbNativeLoginWindowCallBack;
    }

    public void CloseFbNativeLoginWindowCallBack(bool result)
    {
        Close();
    }

    public override void Close()
    {
        base.Close();
        // Unsubscribing here stops a closed dialog from reacting to later login events.
        MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin -= CloseFbNativeLoginWindowCallBack;
    }

}
