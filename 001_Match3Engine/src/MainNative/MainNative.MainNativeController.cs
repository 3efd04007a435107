/*
 * Shows a native yes/no dialog on Android. It wraps the result callback in an
 * AndroidResultCallback and calls showDialog on a new Java object.
 */
using System;
using UnityEngine;

namespace MainNative
{
	public static class MainNativeController
	{
		public static void ShowDialog(string title, string body, string acceptButton, string cancelButton, Action<int> resultCallback)
		{
			AndroidResultCallback callback = new AndroidResultCallback(resultCallback);
			// The arguments go in this order: title, body, cancel label, accept label, callback
			// proxy.
			new AndroidJavaObject("com.braredex.suncity.mainnative.MainNative", new object[0]).Call("showDialog", new object[]
			{
				title,
				body,
				cancelButton,
				acceptButton,
				callback
			});
		}
	}
}
