/*
 * Fills a special-offer popup from an offer and its settings asset: button text, old and new
 * price, discount percent, a countdown and the reward list. OpenWindow hands both to the base
 * class and rebuilds reward elements only when a different offer instance arrives, while
 * UpdateElements refreshes the texts on each call. Rewards are built either at fixed placement
 * slots or inside a layout group, with prefabs fetched from the uibundle asset bundle by a name
 * template.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Assets.Scripts.Utils;
using System;

public class UISpecialOfferPopup : UIBaseSpecialOfferPopup
{
	[SerializeField]
	private bool _usePlusPrefab = true;
	[SerializeField]
	private TMP_Text _buttonTextElement;
	[SerializeField]
	private GameObject _oldPriceElement;
	[SerializeField]
	private TMP_Text _oldPriceTextElement;
	[SerializeField]
	private TMP_Text _newPriceTextElement;
	[SerializeField]
	private GameObject _percentRoot;
	[SerializeField]
	private TMP_Text _percentTextElement1;
	[SerializeField]
	private TMP_Text _percentTextElement2;
	[SerializeField]
	private UIElementPlacement _rewardElementsPlacement;
	[SerializeField]
	private UIAdvancedLayoutGroup _rewardsLayourGroup;
	[SerializeField]
	private GameObject _timerElement;
	[SerializeField]
	private UIUpdater _timerUpdater;
	[SerializeField]
	private TMP_Text _timerTextElement;

	/// <summary>
	/// Instances from the last rebuild; UpdateRewardsElements destroys and refills both.
	/// </summary>
	private UISpecialOfferReward[] _rewards = new UISpecialOfferReward[0];
	private List<GameObject> _layoutElements = new List<GameObject>();
	
	public override void OpenWindow (ISpecialOffer specialOffer, SpecialOfferSO specialOfferSO)
	{
		var prevSpecialOffer = _specialOffer;
		base.OpenWindow (specialOffer, specialOfferSO);
		
		// Reference comparison: reopening with the same offer object keeps the existing reward
		// instances.
		if (!ReferenceEquals (prevSpecialOffer, _specialOffer))
		{
			UpdateRewardsElements ();
		}
	}
	
	public override void UpdateElements ()
	{
		base.UpdateElements ();
		
		_buttonTextElement.text = _specialOfferSO.GetLocalizedButtonText ();
		
		_oldPriceTextElement.text = _specialOffer.GetLocalizedOldPriceText ();
		_newPriceTextElement.text = _specialOffer.GetLocalizedNewPriceText ();
		
		if (_oldPriceElement != null)
		{
			// The old price is shown only for a positive discount.
			_oldPriceElement.SetActive (_specialOffer.Percent > 0);
		}
		
		UpdatePercentElements ();
		UpdateTimerElemets ();
	}
	
	private void UpdatePercentElements ()
	{
		if (_percentRoot != null)
		{
			_percentRoot.SetActive (_specialOffer.Percent > 0);
			_percentTextElement1.text = string.Format ("{0}%", _specialOffer.Percent);
		}

		_percentTextElement2.text = _specialOfferSO.GetLocalizedPercentText ();
	}
	
	private void UpdateTimerElemets ()
	{
		if (_timerElement != null)
		{
			// A timed offer ticks UpdateTimerText every second. Otherwise the updater is stopped
			// so a reused popup stops counting.
			if (_specialOffer.IsTimedOffer ())
			{
				_timerUpdater.StartUpdater (UpdateTimerText, 1f);
				_timerElement.SetActive (true);
			}
			else
			{
				_timerUpdater.StopUpdater ();
				_timerElement.SetActive (false);
			}
		}
	}
	
	private void UpdateTimerText ()
	{
		if (_specialOffer.Expired)
		{
			// An expired offer closes the popup on the next tick.
			CloseWindow ();
		}
		else
		{
			var seconds = _specialOffer.GetSecondsLeft ();
			
			// A negative remainder leaves the previous text unchanged.
			if (seconds >= 0)
			{
				var span = new TimeSpan (0, 0, seconds);
				// Hours are total hours, not the hour component. For example, 90061 seconds is 1
				// day 1:01:01, so TotalHours floors to 25 and the text reads 25:01:01.
				var hours = (int)System.Math.Floor (span.TotalHours);
				
				_timerTextElement.text = string.Format ("{0:00}:{1:00}:{2:00}", hours, span.Minutes, span.Seconds);
			}
		}
	}
	
	private void UpdateRewardsElements ()
	{
		if (_rewardElementsPlacement != null)
		{
			for (var i = 0; i < _rewards.Length; i++)
			{
				// DestroyImmediate removes old elements right away, before new ones are placed in
				// the same slots.
				UnityEngine.Object.DestroyImmediate(_rewards[i].gameObject);
			}
			
			_rewards = new UISpecialOfferReward[_specialOffer.RewardsList.Rewards.Count];
			
			for (var i = 0; i < _rewards.Length; i++)
			{
				var reward = _specialOffer.RewardsList.Rewards [i];
				var rewardPrefabName = string.Format (_specialOfferSO.rewardPrefabNameTemplate, reward.GetUIPrefabNameSpecialOffers ());
				var rewardPrefab = AssetBundlesLoader.Instance.GetBundleAssetByName<GameObject> ("uibundle", rewardPrefabName);
				
				// Reward i goes into placement slot i, so the placement needs at least as many
				// positions as the offer has rewards.
				_rewards[i] = Instantiate(rewardPrefab, _rewardElementsPlacement.positions[i], false).GetComponent<UISpecialOfferReward>();
				
				AssetReferenceUtils.LoadAssets (_rewards [i].gameObject);
				
				_rewards [i].SetAmount (reward.GetAmount ());
			}
		}
		
		if (_rewardsLayourGroup != null)
		{
			for (int i = 0; i < _layoutElements.Count; i++)
			{
				UnityEngine.Object.DestroyImmediate(_layoutElements[i].gameObject);
			}
			
			_layoutElements.Clear();
			
			// Coins rewards are left out of the layout group.
			var rewards = _specialOffer.RewardsList.Rewards.Where (x => !(x is CoinsReward)).ToList ();
			
			if (_rewardElementsPlacement == null)
			{
				_rewards = new UISpecialOfferReward[rewards.Count];
			}
			
			var index = 0;
			
			foreach (var reward in rewards)
			{
				// With the plus prefab on, each reward is preceded by a plus element: two rewards
				// give plus, reward, plus, reward.
				if (_usePlusPrefab)
				{
					var plusPrefabName = string.Format (_specialOfferSO.rewardPrefabNameTemplate, "plus");
					var plusPrefab = AssetBundlesLoader.Instance.GetBundleAssetByName<GameObject> ("uibundle", plusPrefabName);
					var plus = Instantiate(plusPrefab, _rewardsLayourGroup.transform, false);
					
					AssetReferenceUtils.LoadAssets (plus);
					
					_layoutElements.Add (plus);
				}
				
				var rewardPrefabName = string.Format (_specialOfferSO.rewardPrefabNameTemplate, reward.GetUIPrefabNameSpecialOffers ());
				var rewardPrefab = AssetBundlesLoader.Instance.GetBundleAssetByName<GameObject> ("uibundle", rewardPrefabName);
				var rewardElement = Instantiate(rewardPrefab, _rewardsLayourGroup.transform, false).GetComponent<UISpecialOfferReward>();
				
				AssetReferenceUtils.LoadAssets (rewardElement.gameObject);
				
				rewardElement.SetAmount (reward.GetAmount ());
				
				_layoutElements.Add (rewardElement.gameObject);
				
				index++;
			}
			
			// The layout is rebuilt once, after all elements are added.
			_rewardsLayourGroup.RebuildLayout ();
		}
	}
}
