/*
 * Special-event icon that promotes another game. Clicking it tries to open that game, or its store
 * link, for the running platform. It then sends an analytics event saying whether the game itself
 * was opened. On Android the item is available only when AndroidLink differs from string.Empty,
 * and on iOS only when IOSLink does; other platforms rely on the base check alone.
 */
using GameManager;
using Match3Engine;
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/CrossPromoEventItem")]
public class CrossPromoEventItem : SpecialEventItem
{
	/// <summary>
	/// Package name passed to the Android package manager to find a launch intent for the installed
	/// game.
	/// </summary>
	public string BundleID;
	public string AndroidLink;
	public string IOSLink;
    
	[SerializeField] 
	private string _gameName;
    
	public string GameName
	{
		get { return _gameName; }
	}	

	private bool AvailableAndroid
	{
		get
		{
			return AndroidLink != string.Empty;
		} 
	}

	private bool AvailableIOS
	{
		get
		{
			return IOSLink != string.Empty;
		} 
	}
    
	public override void OnIconClick()
	{
		var isOpened = Launch();
		SendAnalytics(isOpened);
	}
    
	public override bool IsAvailable()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return base.IsAvailable() && AvailableAndroid;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return base.IsAvailable() && AvailableIOS;
		}

		return base.IsAvailable();
	}
	
	/// <summary>
	/// Returns true only when the Android path started the installed game. iOS and the Windows
	/// editor just open a link and report false, and any other platform simply reports false.
	/// </summary>
	public bool Launch()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				return LaunchAppAndroid();
			case RuntimePlatform.IPhonePlayer:
				LaunchAppIOS();
				break;
			case RuntimePlatform.WindowsEditor:
				LaunchAppEditor();
				break;
		}
		
		return false;
	}

	private bool LaunchAppAndroid()
	{
		// Without Play services, the store link opens directly and the launch counts as failed.
		if (!IsPlayServicesAvailable())
		{
			Application.OpenURL(AndroidLink);
			return false;
		}

		var isNotExist = false;
		var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		var pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		var launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", BundleID);
		if (launchIntent == null)
		{
			isNotExist = true;
		}

		// A missing launch intent means the game isn't installed, so the store link is opened
		// instead and false is returned.
		if (isNotExist && AndroidLink != string.Empty)
		{
			Application.OpenURL(AndroidLink);
			unityPlayer.Dispose();
			currentActivity.Dispose();
			pm.Dispose();
		}
		else
		{
			currentActivity.Call("startActivity", launchIntent);
			unityPlayer.Dispose();
			currentActivity.Dispose();
			pm.Dispose();
			launchIntent.Dispose();
		}
		return !isNotExist;
	}

	private void LaunchAppIOS()
	{
		Application.OpenURL(IOSLink);
	}
	
	private void LaunchAppEditor()
	{
		Application.OpenURL(AndroidLink);
	}

	private void SendAnalytics(bool isOpened = false)
	{
		if (!AnalyticsController.HasInstance)
		{
			return;
		}
		
		var dto = new AnalyticsDto.CrossPromoIconDto();
		dto.levelId = Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
		dto.gameName = _gameName;
		dto.isOpened = isOpened;
		
		AnalyticsController.Instance.TrackCustom(dto);
	}
	
	private bool IsPlayServicesAvailable()
	{
		var googleApi = new AndroidJavaClass("com.google.android.gms.common.GoogleApiAvailability");
		var googleApiInstance = googleApi.CallStatic<AndroidJavaObject>("getInstance");
		var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		var result = googleApiInstance.Call<int>("isGooglePlayServicesAvailable", currentActivity);
		googleApi.Dispose();
		googleApiInstance.Dispose();
		unityPlayer.Dispose();
		currentActivity.Dispose();
		// A status of 0 from isGooglePlayServicesAvailable means Play services are usable.
		return result == 0;
	}
}
