/*
 * Forwards calls to static methods of an Android Java class through Unity's AndroidJavaClass,
 * passing a package name as the single argument where needed; GetLocale returns null without
 * calling anything.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace BackOfficeSDK
{
	internal class NativeManager
	{
		private static string ANDROID_CLASS_PATH = "com.dornero.backoffice.unity.BackOfficeUnity";
		private static string GET_DEVICE_ID = "getDeviceId";
		private static string GET_ADVERTISE_ID = "getAdvertiseId";
		private static string IS_APP_ISTALLED = "isAppInstalled";
		private static string OPEN_INSTALLED_APP = "openInstalledApp";

		private static AndroidJavaClass bridge;

		private static AndroidJavaClass getBridge()
		{
			// The Java class handle is created on first use and reused by every later call.
			if (bridge == null)
				bridge = new AndroidJavaClass(ANDROID_CLASS_PATH);
			return bridge;
		}

		public static string GetDeviceId()
		{
			return getBridge().CallStatic<string>(GET_DEVICE_ID);
		}

		public static string GetAdvertiseId()
		{
			return getBridge().CallStatic<string>(GET_ADVERTISE_ID);
		}

		public static bool IsAppInstalled(string packageName)
		{
			return getBridge().CallStatic<bool>(IS_APP_ISTALLED, new object[] { packageName });
		}

		public static void OpenInstalledApp(string packageName)
		{
			getBridge().CallStatic(OPEN_INSTALLED_APP, new object[] { packageName });
		}

		public static string GetLocale()
		{
			return null;
		}
	}
}
