/*
 * Mail popup that also shows booster rewards. After the base fills the mail, it destroys the
 * reward items made for the previous mail. It then instantiates one prefab per booster reward and
 * parents each one to the placement set up for its booster type. Rewards of other kinds are
 * skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBoosterRewardPopup : UIBaseMailPopup
{
	[Serializable]
	public class BoosterPlacement
	{
		public BoosterType boosterType;

		public RectTransform parent;
	}

	[SerializeField]
	private BoosterPlacement[] _boosterPlacements;

	private List<UIRewardItem> _rewardItems = new List<UIRewardItem>();

	protected override void SetMail(Mail mail)
	{
		base.SetMail(mail);
		foreach (UIRewardItem rewardItem in _rewardItems)
		{
			UnityEngine.Object.Destroy(((Component)rewardItem).gameObject);
		}
		_rewardItems.Clear();
		foreach (MailRewardBase reward in mail.Rewards)
		{
			BoosterMailReward boosterMailReward = reward as BoosterMailReward;
			if (boosterMailReward != null)
			{
				GameObject bundleAsset = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>("base_ui", $"Assets/Prefabs/Dialogs/RewardPrefabs/{reward.GetUIPrefabName()}.prefab");
				UIRewardItem uIRewardItem = UnityEngine.Object.Instantiate(bundleAsset).GetComponent<UIRewardItem>();
				uIRewardItem.SetReward(reward);
				// SetParent with false keeps the prefab's local layout; when no placement matches
				// the type, the parent is null and the item sits at the scene root.
				uIRewardItem.transform.SetParent(GetBoosterPlacement(boosterMailReward.Type), false);
				_rewardItems.Add(uIRewardItem);
			}
		}
	}

	private Transform GetBoosterPlacement(BoosterType boosterType)
	{
		// When two placements share a booster type, the first in the array wins.
		for (int i = 0; i < _boosterPlacements.Length; i++)
		{
			if (_boosterPlacements[i].boosterType == boosterType)
			{
				return _boosterPlacements[i].parent;
			}
		}
		return null;
	}
}
