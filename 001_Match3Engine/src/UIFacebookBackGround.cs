/// <summary>
/// Window that listens to the platform's OnFbLogin event while open, closes itself on that event
/// whatever its result, and unsubscribes in CloseWindow.
/// </summary>
public class UIFacebookBackGround : UIBaseWindow
{
	public override void OpenWindow()
	{
		base.OpenWindow();
		MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin += CloseFbNativeLoginWindowCallBack;
	}

	public void CloseFbNativeLoginWindowCallBack(bool result)
	{
		CloseWindow();
	}

	public override void CloseWindow()
	{
		base.CloseWindow();
		MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin -= CloseFbNativeLoginWindowCallBack;
	}
}
