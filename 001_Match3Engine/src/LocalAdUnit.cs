/*
 * Inspector-serializable local ad unit config: an id, min/max ranges for days without purchase,
 * wasted money, lives requests and registration days, and four placements, each with an enable
 * flag and location settings.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalAdUnit
{
	[Header("Common:")]
	public string id;

	public int daysWithoutPurchaseMin;
	public int daysWithoutPurchaseMax;
	public int wastedMoneyMin;
	public int wastedMoneyMax;
	public int livesRequestsMin;
	public int livesRequestsMax;
	public int minRegistrationDays;
	public int maxRegistrationDays;

	[Header("Always:")]
	public bool isAlwaysEnabled;
	public LocalAdUnitLocation always;

	[Header("Lives:")]
	public bool isLivesEnabled;
	public LocalAdUnitLocation lives;

	[Header("Lost One Live:")]
	public bool isLostOneLiveEnabled;
	public LocalAdUnitLocation lostOneLive;

	[Header("Journal:")]
	public bool isJournalEnabled;
	public LocalAdUnitLocation journal;
}
