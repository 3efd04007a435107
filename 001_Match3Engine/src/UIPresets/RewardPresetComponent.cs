/*
 * After the window's content is instantiated, passes the UIRouletteReward on the content's root
 * object to an inspector event. Nothing runs when either the event or the reward is missing.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UIPresets
{
	[System.Serializable]
	public class RewardRootAction : UnityEvent<UIRouletteReward> { }

	public class RewardPresetComponent : WindowPresetComponent
	{
		[SerializeField] private RewardRootAction _action;

		public override void UpdateContent(UIBaseWindow w, IPresetDataCollection data, GameObject goContent)
		{
			if (_action == null)
				return;

			var rr = goContent.GetComponent<UIRouletteReward>();
			if (rr == null)
				return;

			_action.Invoke(rr);
		}
	}
}
