/*
 * Builds and sends the custom analytics events for a character choice and a prize redemption. Each
 * method fills a new DTO with its own arguments and three shared context values: the level of the
 * default match-3 type, the IAP history's depositor flag and the major bundle version from general
 * settings. It then passes the DTO to the analytics system's Custom call. The class attribute
 * gives the event name, and each field attribute gives its parameter key.
 */
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;

/// <summary>
/// Exists as an asset made from the editor menu, and callers reach it through IHalloweenAnalytics,
/// as PurchaseItem does via EventManager.
/// </summary>
[CreateAssetMenu(fileName = "HalloweenAnalytics", menuName =
	"Scriptable Objects/Analytics/HalloweenAnalytics")]
public class HalloweenAnalyticsImpl : ScriptableObject, IHalloweenAnalytics {
	public void OnHalloweenCharacterSelected(string characterName, bool isAuto) {
		var halloweenCharacters = new HalloweenCharactersDto();
		halloweenCharacters.isAuto = isAuto;
		halloweenCharacters.selectedCharacterName = characterName;
		halloweenCharacters.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
		halloweenCharacters.isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();
		halloweenCharacters.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
		MonoSingleton<DevToDevSystem>.Instance.Custom(halloweenCharacters);
	}

	/// <summary>
	/// cost arrives as the lot's cross-currency price.
	/// </summary>
	public void OnHalloweenPrizeReceived(string prizeId, int cost) {
		var halloweenPrize = new HalloweenPrizeDto();
		halloweenPrize.prize = prizeId;
		halloweenPrize.cost = cost;
		halloweenPrize.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
		halloweenPrize.isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();
		halloweenPrize.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
		MonoSingleton<DevToDevSystem>.Instance.Custom(halloweenPrize);
	}
}

[AnalyticsEventName("HalloweenCharacters")]
public class HalloweenCharactersDto {
	[AnalyticsParameterName("is_auto")]
	public bool isAuto;

	[AnalyticsParameterName("character")]
	public string selectedCharacterName;

	[AnalyticsParameterName("level_id")]
	public int levelId;

	[AnalyticsParameterName("is_client_depositor")]
	public bool isClientDepositor;

	[AnalyticsParameterName("bundle_ver")]
	public int bundleVersion;
}

[AnalyticsEventName("HalloweenPrize")]
public class HalloweenPrizeDto {
	[AnalyticsParameterName("prize")]
	public string prize;

	[AnalyticsParameterName("cost")]
	public int cost;

	[AnalyticsParameterName("level_id")]
	public int levelId;

	[AnalyticsParameterName("is_client_depositor")]
	public bool isClientDepositor;

	[AnalyticsParameterName("bundle_ver")]
	public int bundleVersion;
}
