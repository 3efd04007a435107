/*
 * Loads the server's special offers once, keeps them by id, and decides which offer to show as a
 * popup, a bank entry or a sale notification. The constructor requests the offers. The callback
 * parses them, builds the timed and combined offer lists, and then starts the payment system
 * whether or not loading worked. Most queries return nothing until offers have arrived. Selection
 * keeps the offers available on a location that share the highest priority, optionally filters
 * them, and picks one at random. Popups are queued on the garden scene's game event queue, and
 * shown offers are recorded as viewed in the purchase history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Scripts.Core;
using Assets.Scripts.Server;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpecialOffersController
{
	public SpecialOffersController()
	{
		Server instance = MonoSingleton<Server>.Instance;
		instance.GetSpecialOffers(new Action<bool, string>(this.OnGotSpecialOffers));
	}

	public void InitBankOffers(SpecialOfferLocation location)
	{
		if (this._specialOffers == null)
		{
			return;
		}
		// Offers available on the location, highest priority first; only offers whose
		// SpecialOfferSO asset loads are added to the bank list.
		var orderedEnumerable = this._specialOffers.Values.Where((SpecialOffer x) => x.IsAvailableOnLocation(location)).OrderByDescending((SpecialOffer x) => x.Priority);
		this._bankOffers = new List<SpecialOffer>();
		foreach (var specialOffer in orderedEnumerable)
		{
			var specialOfferSO = this.GetSpecialOfferSO(specialOffer);
			if (specialOfferSO)
			{
				specialOfferSO.AddToBank(specialOffer);
				this._bankOffers.Add(specialOffer);
			}
		}
	}

	public bool IsOffersReceived()
	{
		return this._specialOffers != null;
	}

	public SpecialOffer GetByKey(string key)
	{
		// Throws if the key is absent or if offers have not arrived yet.
		return this._specialOffers[key];
	}

	public OfferSegment GetSegmentById(string id)
	{
		return (!this._segments.ContainsKey(id)) ? null : this._segments[id];
	}

	public void UpdateSpecialOfferNotificationOnDefaultLocation()
	{
		// First tries to open an unviewed timed offer popup, then refreshes the sale notification.
		this.TryShowRandomSpecialOfferOnLocation();
		var flag = this.ShowSpecialOfferNotificationOnLocation();
		if (!flag)
		{
			// The inner method hides the notification itself once it gets that far. This branch
			// covers its early returns (no offers yet, or a scene other than the garden), where
			// the game window may be absent.
			var window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
			if (window != null)
			{
				window.notificationsPanel.saleNotificationContainer.HideNotification();
			}
		}
	}

	private bool ShowSpecialOfferNotificationOnLocation()
	{
		if (this._specialOffers == null)
		{
			return false;
		}
		// Sale notifications are shown only in the garden scene.
		if (!"GardenScene".Equals(SceneManager.GetActiveScene().name))
		{
			return false;
		}
		var window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
		window.notificationsPanel.saleNotificationContainer.HideNotification();
		var window2 = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
		bool result = false;
		// Searches both the bank window's current location and the game location, and keeps only
		// timed offers.
		var offerWithHighestPriority = GetOfferWithHighestPriority(window2.Location() | SpecialOfferLocation.Game, (SpecialOffer x) => x.IsTimedOffer());
		if (offerWithHighestPriority != null)
		{
			var specialOfferSO = GetSpecialOfferSO(offerWithHighestPriority);
			// An offer whose asset has no notification prefab name counts as not shown.
			if (specialOfferSO != null && !string.IsNullOrEmpty(specialOfferSO.saleNotificationName))
			{
				specialOfferSO.ShowNotificationItem(offerWithHighestPriority);
				result = true;
			}
		}
		return result;
	}

	public void ShowRandomSpecialOffer(SpecialOfferLocation location, SourceParameters sourceParams)
	{
		if (this._specialOffers == null)
		{
			return;
		}
		var offerWithHighestPriority = GetOfferWithHighestPriority(location, null);
		if (offerWithHighestPriority != null)
		{
			// Passing true opens the bank right away, focused on the chosen offer.
			ShowSpecialOffer(offerWithHighestPriority, sourceParams, true);
		}
	}

	public bool ShowSpecialOffer(SpecialOffer offer, bool inQueque = false)
	{
		var offerSO = GetSpecialOfferSO(offer);
		if (offerSO)
		{
			var popup = offerSO.GetSpecialOfferPopup(offer);
			// The popup is built now but opened only when the queue reaches this event: with High
			// priority when inQueque is true, otherwise with Normal priority.
			MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(new ShowPopupGameEvent<UIBaseSpecialOfferPopup>(popup.nameId, delegate(UIBaseSpecialOfferPopup x)
			{
				x.OpenWindow(offer, offerSO);
				// Marking the offer as viewed when it opens stops
				// TryShowRandomSpecialOfferOnLocation from showing it again.
				MonoSingleton<StorageController>.Instance.IAPHistory.AddOfferView(offer);
			}, !inQueque ? GameEventsPriority.Normal : GameEventsPriority.High, string.Empty));
			return true;
		}
		return false;
	}

	public void ShowSpecialOffer(SpecialOffer offer, SourceParameters sourceParams, bool immediately = true)
	{
		// Changes the caller's SourceParameters: itemId becomes the offer's analytics id.
		sourceParams.itemId = offer.GetAnalyticsId();
		if (immediately)
		{
			var window = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
			// If the bank window is not available, nothing is opened and no view is recorded.
			if (window != null)
			{
				OpenBankWindow(offer, sourceParams, window);
			}
		}
		else
		{
			// Deferred path: the bank popup is opened only when the queue reaches this event.
			MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(new ShowPopupGameEvent<UIBankPopup>("BankPopup", delegate(UIBankPopup w)
			{
				OpenBankWindow(offer, sourceParams, w);
			}, GameEventsPriority.Normal, offer.Id));
		}
	}

	private static void OpenBankWindow(SpecialOffer offer, SourceParameters sourceParams, UIBankPopup w)
	{
		w.HideHUDAndShowOnClose();
		w.OpenWindowFocusedOnOffer(offer);
		w.SetSource(sourceParams);
		MonoSingleton<StorageController>.Instance.IAPHistory.AddOfferView(offer);
	}

	public StoreSpecialOffer GetStoreSpecialOfferByLocation(SpecialOfferLocation location)
	{
		if (this._specialOffers == null)
		{
			return null;
		}
		// The offer is picked at random among the top-priority ones, so this returns null whenever
		// the picked offer is not a store offer, even if another offer with the same priority is
		// one.
		return GetOfferWithHighestPriority(location) as StoreSpecialOffer;
	}

	public SpecialOffer[] GetStoreSpecialOffersByLocation(SpecialOfferLocation location)
	{
		if (this._specialOffers == null)
		{
			return null;
		}
		var array = (from x in this._specialOffers.Values
		where x.IsAvailableOnLocation(location) && x is StoreSpecialOffer
		select x as StoreSpecialOffer).ToArray();

		Array.Sort<SpecialOffer>(array, this._comparer);
		return array;
	}

	public StoreSpecialOffer GetBankSpecialOffer(string originalProductKey)
	{
		// The first store offer, in dictionary order, whose previous product key equals the given
		// key and which is available on the Bank location.
		return this._specialOffers == null
			? null
			: this._specialOffers.Values.FirstOrDefault(x => this.IsSpecialOfferForBankPopup(x, originalProductKey)) as StoreSpecialOffer;
	}

	public IEnumerable<ISpecialOfferProduct> GetSpecialOffersProducts()
	{
		// Because this is an iterator, the check runs when the sequence is enumerated, not when
		// the method is called.
		if (this._specialOffers == null)
		{
			yield break;
		}
		foreach (var specialOffer in this._specialOffers.Values)
		{
			var storeSpecialOffer = specialOffer as StoreSpecialOffer;
			if (storeSpecialOffer != null)
			{
				yield return storeSpecialOffer;
			}
			// Combined offers contribute their store mini packs, not themselves.
			var groupSpecialOffer = specialOffer as CombinedSpecialOffer;
			if (groupSpecialOffer != null)
			{
				foreach (var specialOfferMiniPack in groupSpecialOffer.miniPacks)
				{
					var storeSpecialOfferMiniPack = specialOfferMiniPack as StoreSpecialOfferMiniPack;
					if (storeSpecialOfferMiniPack != null)
					{
						yield return storeSpecialOfferMiniPack;
					}
				}
			}
		}
		yield break;
	}

	public SpecialOfferSO GetSpecialOfferSO(SpecialOffer offer)
	{
		// The offer's AssetName names a SpecialOfferSO in "uibundle"; callers treat a missing
		// asset as an offer that cannot be shown.
		return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<SpecialOfferSO>("uibundle", offer.AssetName, true);
	}

	public void ReportSpecialOfferWindowStateChange(bool isOpen)
	{
		// While an offer window is open, TryShowRandomSpecialOfferOnLocation shows nothing;
		// closing the window runs the popup and notification update again.
		this._isOfferShownOnDefaultLocation = isOpen;
		if (!isOpen)
		{
			UpdateSpecialOfferNotificationOnDefaultLocation();
		}
	}

	public void UpdateTimedOffers()
	{
		if (_timedOffersArray != null)
		{
			var anyExpired = false;
			for (var i = 0; i < _timedOffersArray.Length; i++)
			{
				// Each expiry refreshes the notification, but active windows are told only once,
				// after all timed offers have been checked.
				if (_timedOffersArray[i].CheckExpiredNow())
				{
					anyExpired = true;
					OnTimedOfferExpired(_timedOffersArray[i]);
				}
			}
			if (anyExpired)
			{
				UIMainController.Instance.NotifyActiveWindows(_cachedUIEventAtgs);
			}
		}
	}

	public void UpdateCombinedOffers()
	{
		this.UpdateOffers(this._combinedOffers);
	}

	public void UpdateOffers(IEnumerable<SpecialOffer> offers)
	{
		if (offers != null)
		{
			foreach (var offer in offers)
			{
				var offerSO = this.GetSpecialOfferSO(offer);
				if (offerSO)
				{
					var popup = offerSO.GetSpecialOfferPopup(offer);
					popup.UpdateElements();
				}
			}
		}
	}

	private void AddOffersByJson(string jsonString)
	{
		// Both dictionaries are replaced before parsing, so IsOffersReceived reports true even if
		// parsing fails partway.
		this._specialOffers = new Dictionary<string, SpecialOffer>();
		this._segments = new Dictionary<string, OfferSegment>();
		// Expects the response to hold data.segments and data.list as arrays.
		var jsonclass = SimpleJSON.JSONNode.Parse(jsonString)["data"] as JSONClass;
		var jsonnode = jsonclass["segments"];
		for (var i = 0; i < jsonnode.Count; i++)
		{
			var offerSegment = OfferSegment.CreateSegmentByJSON(jsonnode[i]);
			// A duplicate segment or offer id makes Add throw; OnGotSpecialOffers catches the
			// exception, and the entries added before it are kept.
			this._segments.Add(offerSegment.Id, offerSegment);
		}
		var jsonnode2 = jsonclass["list"];
		for (var j = 0; j < jsonnode2.Count; j++)
		{
			var specialOffer = SpecialOffer.CreateSpecialOfferByJSON(jsonnode2[j]);
			// Entries that the factory cannot build come back as null and are skipped.
			if (specialOffer != null)
			{
				this._specialOffers.Add(specialOffer.Id, specialOffer);
			}
		}
		this.CreateTimedOffersList();
		this.FindCombinedOffers();
		this.GenerateScript();
	}

	private void GenerateScript()
	{
		var v = new StringBuilder();
	}

	private void OnGotSpecialOffers(bool success, string resp)
	{
		if (success)
		{
			if (ResourceManager.GetGeneralSettings().DebugMode)
			{
				Debug.Log(resp);
			}
			try
			{
				this.AddOffersByJson(resp);
			}
			catch (Exception ex)
			{
				// On a parse failure, the derived lists are still built from whatever offers were
				// added before the exception.
				this.CreateTimedOffersList();
				this.FindCombinedOffers();
				Debug.LogError(ex.Message);
			}
		}
		// Payment setup runs even when the request or the parsing failed.
		IapController instance = MonoSingleton<IapController>.Instance;
		instance.InitializePaymentSystem();
	}

	private bool IsSpecialOfferForBankPopup(SpecialOffer specialOffer, string originalProductKey)
	{
		var storeSO = specialOffer as StoreSpecialOffer;
		if (storeSO != null)
		{
			return originalProductKey.Equals(storeSO.PreviousProductKey) && storeSO.IsAvailableOnLocation(SpecialOfferLocation.Bank);
		}
		return false;
	}

	private bool TryShowRandomSpecialOfferOnLocation()
	{
		if (this._specialOffers == null)
		{
			return false;
		}
		if (MonoSingleton<GameController>.Instance.IsMatch3State)
		{
			return false;
		}
		if (this._isOfferShownOnDefaultLocation)
		{
			return false;
		}
		var window = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
		var location = window.Location() | SpecialOfferLocation.Game;
		// Only timed offers that are not yet marked as viewed are candidates.
		var offerWithHighestPriority = GetOfferWithHighestPriority(location, x => !MonoSingleton<StorageController>.Instance.IAPHistory.IsOfferViewed(x) && x.IsTimedOffer());
		return offerWithHighestPriority != null && ShowSpecialOffer(offerWithHighestPriority, true);
	}

	private SpecialOffer GetOfferWithHighestPriority(SpecialOfferLocation location, Func<SpecialOffer, bool> predicate = null)
	{
		var offersWithHighestPriority = GetOffersWithHighestPriority(location);
		if (offersWithHighestPriority.Length == 0)
		{
			return null;
		}
		if (predicate != null)
		{
			offersWithHighestPriority = offersWithHighestPriority.Where(predicate).ToArray();
		}
		// The filter is applied after the top-priority cut. E.g. offers with priorities 5 (not
		// timed) and 3 (timed) under an IsTimedOffer filter give null, not the priority-3 offer.
		// Ties are broken with Random.Range, whose int upper bound is exclusive.
		return offersWithHighestPriority.Length > 0 ? offersWithHighestPriority[UnityEngine.Random.Range(0, offersWithHighestPriority.Length)] : null;
	}

	private SpecialOffer[] GetOffersWithHighestPriority(SpecialOfferLocation location)
	{
		// Reads _specialOffers without a null check, so callers must check it first.
		var array = (from x in this._specialOffers.Values
		where x.IsAvailableOnLocation(location)
		select x).ToArray<SpecialOffer>();
		if (array.Length > 0)
		{
			var maxPriority = array.Max(x => x.Priority);
			// E.g. priorities 3, 5 and 5 leave the two offers with priority 5.
			array = array.Where(x => x.Priority == maxPriority).ToArray();
		}
		return array;
	}

	private void CreateTimedOffersList()
	{
		if (this._specialOffers == null)
		{
			return;
		}
		this._timedOffersArray = (from x in this._specialOffers.Values
		where x.IsTimedOffer()
		select x).ToArray();
	}

	private void FindCombinedOffers()
	{
		if (this._specialOffers == null)
		{
			return;
		}
		// Stored as a deferred query over this dictionary's values, so it runs again on each
		// enumeration.
		this._combinedOffers = from x in this._specialOffers.Values
		where x is CombinedSpecialOffer
		select x;
	}

	private void OnTimedOfferExpired(SpecialOffer so)
	{
		UpdateSpecialOfferNotificationOnDefaultLocation();
		UnityEngine.Debug.Log("OFFER EXPIRED " + so.Id);
	}

	public void UpdateBankOffers()
	{
		if (this._bankOffers == null)
		{
			return;
		}
		for (var i = 0; i < this._bankOffers.Count; i++)
		{
			var specialOffer = this._bankOffers[i];
			var offerSO = this.GetSpecialOfferSO(specialOffer);
			if (offerSO)
			{
				var popup = offerSO.GetSpecialOfferPopup(specialOffer);
				popup.UpdateElements();
			}
		}
		// The bank window is initialized again after every bank popup has refreshed its elements.
		UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup").OpenInit();
	}

	/// <summary>
	/// One instance is shared by every expiry notification.
	/// </summary>
	private UIEventsArgs _cachedUIEventAtgs = new UIEventsArgs {eventType = UIEventType.OffersExpired};

	private Dictionary<string, SpecialOffer> _specialOffers;

	private IEnumerable<SpecialOffer> _combinedOffers;

	private List<SpecialOffer> _bankOffers;

	private bool _isOfferShownOnDefaultLocation;

	private SpecialOffer[] _timedOffersArray;

	private IComparer<SpecialOffer> _comparer = new SpecialOffersComparer();

	private Dictionary<string, OfferSegment> _segments;
}
