/*
 * Asset base for trigger offers. It holds the trigger id, dialog name, availability time, reward
 * sources, IAP segment id and price prefab; subclasses supply the purchase through Consume. An
 * offer is available only when every condition node holds after being updated, and an empty list
 * counts as available. TakeReward grants each reward and then tracks each as a rewarded product
 * movement tagged with the trigger id.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using UnityEngine;

public abstract class TriggerOfferPack : ScriptableObject, ITriggerOfferPack, IPriceSource
{
	[SerializeField]
	private int _triggerId;

	[SerializeField]
	private string _dialogName;

	[SerializeField]
	private int _availabilityTime;

	[SerializeField]
	private RewardSourceData[] _rewardSources;

	[SerializeField]
	private int _iapSegmentId;

	[SerializeField]
	private AssetBundleGameObject _uiPrice;

	public int TriggerId
	{
		get
		{
			return _triggerId;
		}
	}

	public int AvailabilityTime
	{
		get
		{
			return _availabilityTime;
		}
	}

	/// <summary>
	/// Set from outside; nothing in these classes links it to AvailabilityTime.
	/// </summary>
	public int SecondsLeft { get; set; }

	public int IapSegmentId
	{
		get
		{
			return _iapSegmentId;
		}
	}

	[HideInInspector]
	public List<ConditionNode> conditions = new List<ConditionNode>();

	public abstract void Consume(Action onConsume);

	public virtual bool IsAvailable()
	{
		// States are refreshed first so that TrueForAll reads current results rather than those
		// left from the last check.
		conditions.ForEach(delegate(ConditionNode x)
		{
			x.Update();
		});
		return conditions.TrueForAll((ConditionNode x) => x.GetState());
	}

	public virtual void OpenTriggerOfferDialog()
	{
		// The offer itself is passed as the dialog argument, which lets the dialog read prices and
		// rewards from it.
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_dialogName, null, this);
	}

	public void CloseTriggerOfferDialog()
	{
		// When no dialog with that name is open the lookup gives null and closing does nothing.
		BaseDialog dialogByName = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(_dialogName);
		if (dialogByName != null)
		{
			dialogByName.Close();
		}
	}

	public IEnumerable<RewardSourceData> GetRewards()
	{
		return _rewardSources;
	}

	public GameObject GetUiPricePrefab()
	{
		return _uiPrice.GetSource();
	}

	protected void TakeReward()
	{
		// Every reward is received before any is tracked, so a failing tracker cannot stop a later
		// reward from being granted.
		for (int i = 0; i < _rewardSources.Length; i++)
		{
			_rewardSources[i].source.Receive(_rewardSources[i].amount);
		}
		ProductMovementSource pSourceData = new ProductMovementSource
		{
			action = ProductAction.Rewarded,
			triggerId = TriggerId.ToString(),
			triggerSourceId = "trigger_offers"
		};
		for (int j = 0; j < _rewardSources.Length; j++)
		{
			_rewardSources[j].source.TrackProductMovement(pSourceData, _rewardSources[j].amount);
		}
	}
}
