/*
 * Creates a GameObject named IOSResultCallback that holds the result callback. OnDialogCallback
 * parses the button index string to an int, calls the callback, then destroys that object.
 */
using System;
using UnityEngine;

namespace MainNative
{
	public class IOSResultCallback : MonoBehaviour
	{
		public IOSResultCallback()
		{
		}

		public static void Create(Action<int> onGetResult)
		{
			GameObject gameObject = new GameObject();
			gameObject.name = "IOSResultCallback";
			gameObject.AddComponent<IOSResultCallback>().onGetResult = onGetResult;
		}

		public void OnDialogCallback(string buttonIndex)
		{
			if (this.onGetResult != null)
			{
				// A non-numeric index makes Convert.ToInt16 throw, and the throw skips the Destroy
				// call below.
				this.onGetResult((int)Convert.ToInt16(buttonIndex));
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}

		private Action<int> onGetResult;
	}
}
