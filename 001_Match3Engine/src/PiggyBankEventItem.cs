/*
 * Piggy-bank event that gathers a balance capped at the largest maximum among its buy-IAP parts.
 * It also tracks a current segment and decides when the overflow and half-full popups show. The
 * cap and the part list are computed lazily and cached; ApplyData and ClearCurrentSegment reset
 * the cap so it is recomputed. Save data carries the segment id, the balance and both popup
 * counters, and the description texts come from whichever buy part is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/PiggyBankEventItem")]
public class PiggyBankEventItem : SpecialEventItem
{
	public const string LOCALIZATION_PIGGY_BANK_FULL = "PiggyBankEvent.IsFull";
	
	[NonSerialized]
	protected int balance;
	public int Balance
	{
		get { return balance; }
		// Clamped to MaxBalance: with a cap of 100, setting 130 stores 100. Values below the cap,
		// negative ones included, pass through.
		set { balance = value > MaxBalance ? MaxBalance : value; }
	}

	[NonSerialized] 
	protected int maxBalance;
	public int MaxBalance
	{
		get
		{
			// 0 means not yet computed. The cache takes the largest CurrentBalance.MaxValue among
			// the buy parts, e.g. maxima of 50 and 120 give 120. If every maximum is 0, it is
			// recomputed on every read.
			if (maxBalance == 0)
			{
				for (int i = 0; i < BuyIapParts.Count; i++)
				{
					var buyIapPart = BuyIapParts[i];
					if (buyIapPart.CurrentBalance.MaxValue >= maxBalance)
					{
						maxBalance = buyIapPart.CurrentBalance.MaxValue;
					}
				}
			}

			return maxBalance;
		}
	}

	public bool IsHalfFull
	{
		get
		{
			return GetPart<PiggyBankBuyIapEventPart>(x => x.IsActive).IsReadyToBuy;
		}
	}
	public bool IsFull { get { return balance >= MaxBalance; } }

	[NonSerialized] 
	protected bool isFullPopupShown;
	public bool IsFullPopupShown
	{
		get { return isFullPopupShown; }
		set { isFullPopupShown = value; }
	}

	private PiggyBank.Segment _currentSegment;

	[NonSerialized] protected List<PiggyBankBuyIapEventPart> buyIapParts;
	public List<PiggyBankBuyIapEventPart> BuyIapParts
	{
		get
		{
			// Built once from the inherited parts list; later changes to that list are not picked
			// up.
			if (buyIapParts == null)
			{
				buyIapParts = new List<PiggyBankBuyIapEventPart>();
				var partsList = parts.FindAll(x => x is PiggyBankBuyIapEventPart);
				for (int i = 0; i < partsList.Count; i++)
				{
					buyIapParts.Add(partsList[i] as PiggyBankBuyIapEventPart);
				}
			}
			
			return buyIapParts;
		}
	}

	[SerializeField] protected List<PiggyBank.Segment> _segments;
	[SerializeField] private int _overflowSkips;

	public int OverflowAttempts;
	
	public bool ShouldShowOverflowPopup()
	{
		// Post-increment means the first call shows the popup. With _overflowSkips 2 the modulus
		// is 3, so counter values 0 and 3 show and 1 and 2 skip.
		return OverflowAttempts++ % (_overflowSkips + 1) == 0;
	}

	public int ShouldShowHalfflowMessage = 0;

	public bool ShouldShowHalfFlowPopup()
	{
		return ShouldShowHalfflowMessage == 0;
	}

	public override void ApplyData(SpecialEventSaveItem eventItem)
	{
		base.ApplyData(eventItem);
		// Reset before Balance is assigned, so the clamp uses a freshly computed cap.
		maxBalance = 0;
		// A saved id that matches no segment leaves this null, and GetCurrentSegment then searches
		// again.
		_currentSegment = _segments.Find(x => x.Id == eventItem.GetValue(SpecialEventSaveKey.PiggyBankSegment));
		Balance = eventItem.progress;
		OverflowAttempts = eventItem.GetValue(SpecialEventSaveKey.PiggyBankOverflowCounter);
		ShouldShowHalfflowMessage = eventItem.GetValue(SpecialEventSaveKey.PiggyBankHalfflowCounter);
	}

	public override void UpdateData(SpecialEventSaveItem eventItem)
	{
		base.UpdateData(eventItem);
		// 0 stands for no current segment.
		eventItem.SetValue(SpecialEventSaveKey.PiggyBankSegment, _currentSegment == null ? 0 : _currentSegment.Id);
		eventItem.progress = Balance;
		eventItem.SetValue(SpecialEventSaveKey.PiggyBankOverflowCounter, OverflowAttempts);
		eventItem.SetValue(SpecialEventSaveKey.PiggyBankHalfflowCounter, ShouldShowHalfflowMessage);
	}

	public void ResetData()
	{
		ShouldShowHalfflowMessage = 0;
		OverflowAttempts = 0;
	}

	public override void CompleteFue()
	{
		Balance = 0;
		ClearCurrentSegment();
	}

	public string GetDescription()
	{
		var part = GetPart<PiggyBankBuyIapEventPart>(x => x.IsActive);
		// The active part's localization info is filled with the current balance before its text
		// is read.
		part.LocalizationInfo.Current = balance;
		part.LocalizationInfo.Balance = part.CurrentBalance;
		return part.LocalizationInfo.MainDescription;
	}

	public string GetConfirm()
	{
		var part = GetPart<PiggyBankBuyIapEventPart>(x => x.IsActive);
		part.LocalizationInfo.Current = balance;
			part.LocalizationInfo.Balance = part.CurrentBalance;
		return part.LocalizationInfo.ConfirmDescription;
	}
	
	public List<PiggyBank.Segment> GetListSegments()
	{
		return _segments;
	}

	public PiggyBank.Segment GetCurrentSegment()
	{
		// Picks the first segment whose IsActive is true and keeps it until ClearCurrentSegment.
		// If none is active it stays null, and the next call searches again.
		if (_currentSegment == null)
		{
			foreach (var segment in _segments)
			{
				var result = segment.IsActive();
				if (result)
				{
					_currentSegment = segment;
					break;
				}
			}
		}

		return _currentSegment;
	}
	
	public void ClearCurrentSegment()
	{
		_currentSegment = null;
		// Also clears the cached cap, so the next MaxBalance read recomputes it.
		maxBalance = 0;
	}
}
