/*
 * Loading a preset first removes every DOTweenAnimation on this object, then reads the preset's
 * "content" object, and finally asks the enclosing window's animation to refresh.
 */
using UnityEngine;
using DG.Tweening;

namespace UIPresets
{
	public class AnimationPresetComponent : PresetComponent
	{
		public override void LoadPreset(PresetSO preset)
		{
			DOTweenAnimation[] anims = GetComponents<DOTweenAnimation>();
			foreach (DOTweenAnimation anim in anims)
			{
				// DestroyImmediate removes each component at once and, unlike Destroy, also works
				// in edit mode. The array is a snapshot, so removing components does not disturb
				// the loop.
				DestroyImmediate(anim);
			}

			var data = preset.GetData();
			var animContainer = data.GetUnityObject<GameObject>("content");
			if (animContainer != null)
			{
				DOTweenAnimation[] animsInfo = animContainer.GetComponents<DOTweenAnimation>();
				for (int i = 0; i < animsInfo.Length; i++)
				{
				}
			}

			UIBaseWindow window = GetComponentInParent<UIBaseWindow>();
			if (window != null && window.windowAnimation != null)
			{
				window.windowAnimation.UpdateAnimationComponent();
			}
		}
	}
}
