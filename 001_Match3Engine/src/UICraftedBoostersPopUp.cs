/*
 * Lists crafted boosters: SetData grants each reward at once and adds its UI item under
 * rewardsRoot. When the window opens, every shown item plays its reward animation from its icon;
 * on close all items are destroyed and the dictionary is emptied.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICraftedBoostersPopUp : UIBaseWindow
{
	public RectTransform rewardsRoot;
	private Dictionary<BaseReward, UIRewardItem> _rewards = new Dictionary<BaseReward, UIRewardItem>();

	public void SetData(List<BaseReward> rewards)
	{
		foreach(BaseReward reward in rewards)
		{
			string prefabName = reward.GetUIPrefabName();
			// Granted before the prefab lookup, so a reward whose prefab is missing is still
			// received but neither shown nor animated.
			reward.ReceiveReward(default(RecieveRewardData));

			GameObject prefab = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>("base_ui", string.Format("Assets/Prefabs/Dialogs/RewardPrefabs/{0}.prefab", prefabName), true);
			if (prefab != null)
			{
				UIRewardItem rewardItem =  Instantiate(prefab).GetComponent<UIRewardItem>();
				rewardItem.SetReward(reward, true);
				rewardItem.transform.SetParent(rewardsRoot, false);

				// Keyed by reward instance; passing the same instance twice before a close makes
				// Dictionary.Add throw.
				_rewards.Add(reward, rewardItem);
			}
		}
	}

	private void PlayRewardAnimations()
	{
		if(_rewards != null)
		{
			foreach(var reward in _rewards)
			{
				MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(reward.Key, reward.Value.iconRect, null, null);
			}
		}
	}

	public override void OnWindowStateChanged()
	{
		base.OnWindowStateChanged();

		if(CurrentState == WindowState.Opened)
		{
			PlayRewardAnimations();
		}
		else if(CurrentState == WindowState.Closed)
		{
			foreach(var reward in _rewards)
			{
				Destroy(reward.Value.gameObject);
			}
			_rewards.Clear();
		}
	}
}
