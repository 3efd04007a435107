/*
 * Sets the starting animation name and loop flag on the first SkeletonGraphic in the loaded
 * content. An empty animation name leaves the content untouched.
 */
using UnityEngine;
using Spine.Unity;

namespace UIPresets
{
	public class WindowAlicePresetComponent : WindowPresetComponent
	{
		[SerializeField] private string _animName;
		[SerializeField] private bool _animLoop;

		public override void UpdateContent(UIBaseWindow w, IPresetDataCollection data, GameObject goContent)
		{
			if (string.IsNullOrEmpty(_animName))
				return;

			var sg = goContent.GetComponentInChildren<SkeletonGraphic>();
			if (sg != null) {
				sg.startingAnimation = _animName;
				sg.startingLoop = _animLoop;
			}
		}
	}
}
