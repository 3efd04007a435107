/*
 * Runs a points-and-rewards special event: match-3 levels feed points into a persisted save, and
 * that save drives a default and an elite reward track keyed by the point thresholds in the shop
 * data. Every state read goes through SaveItem, which looks up and, if needed, recreates the
 * event's save record, so methods cache it in a local before several writes. A score multiplier
 * from the modificator part scales level points as they are saved, and multiplier time granted
 * before the player starts is banked and replayed on start. Claiming a tier grants it, saves and
 * ends the event once both tracks are fully received.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using DG.Tweening;
using Match3Engine;
using Products;
using SpecialEvents.Analytics;
using System.Collections.Generic;
using System.Linq;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Sequence = DG.Tweening.Sequence;
using SpecialEvents;
using Random = UnityEngine.Random;

namespace VD2020 {
	/// <summary>
	/// Reward tiers come from ShopData, and all progress (points, tier states, elite pass, start
	/// and end flags) lives in SaveItem rather than in fields of this asset.
	/// </summary>
	[CreateAssetMenu(menuName = "SpecialEvent/VD2020/VDEventItem")]
	public class VDEventItem : SpecialEventItem, IModicatorHandler {
		/// <summary>
		/// Multiplier value used when banked modificator duration is replayed in OnUserStartEvent;
		/// the value in the original activation request is not kept.
		/// </summary>
		[SerializeField]
		private int _modDelayedValue = 2;

		[SerializeField]
		private string _iapProductKey = "vd_elite_pass";

		/// <summary>
		/// Id of a separate special event whose remaining seconds are reported to analytics when a
		/// modificator is activated.
		/// </summary>
		[SerializeField]
		private string _modificatorEventId = "vd2020Modificator";

		public string hintPopUpName;
		public string elitePassPopUpName;
		[SerializeField]
		private string _rewardPopUpName;
		[SerializeField]
		private string _startPopUpName;
		[SerializeField]
		private string _endPopUpName;

		[SerializeField]
		private AssetBundleSprite _currencySprite;

		/// <summary>
		/// Only takes effect when the player has started the event and the current scene is
		/// GardenScene.
		/// </summary>
		[SerializeField]
		private bool _showEventDialogAfterLevelComplete = true;
		[SerializeField]
		private AssetBundleScriptableObject _shopData;

		/// <summary>
		/// Yields null when the bundle source is not a VDShopData.
		/// </summary>
		public VDShopData ShopData => _shopData.GetSource() as VDShopData;
		public Modificator CurrentModificator { get; private set; }

		/// <summary>
		/// Raw points from the most recent positive AddCollectedPointsToSave call; both properties
		/// are zeroed by VDMatch3TaskLogic at level start.
		/// </summary>
		public int LastAddedScores { get; set; }

		/// <summary>
		/// Points of that same call after the multiplier, used as the amount in the
		/// product-movement report of OnLevelCompleted.
		/// </summary>
		public int LastAddedScoresIncludeMod { get; set; }

		/// <summary>
		/// After this, CurrentModificator is non-null: without a ModificatorPart a fallback
		/// Modificator built with 1 is used.
		/// </summary>
		public override void Init() {
			base.Init();

			ModificatorPart modPart = GetPart<ModificatorPart>();
			CurrentModificator = modPart != null ? modPart.CurrentModificator : new Modificator(1);
		}

		/// <summary>
		/// Seeds both tracks only while their dictionaries are empty, one Closed entry per shop
		/// tier, so later calls keep the player's tier states.
		/// </summary>
		public override void UpdateData(SpecialEventSaveItem eventItem) {
			base.UpdateData(eventItem);
			if (eventItem.universalSave == null || !(eventItem.universalSave is VDSaveItem)) {
				eventItem.universalSave = new VDSaveItem();
			}

			VDSaveItem saveItem = SaveItem;
			VDShopData shopData = ShopData;
			if (saveItem.defaultRewardItems.Count < 1) {
				for (int i = 0; i < ShopData.data.Length; i++) {
					saveItem.AddDefaultRewardItem(ShopData.data[i].needPoints, UIVDElementState.Closed);
					//Добавляем призы с типом Nothing автоматически как полученные
					if (ShopData.data[i].defaultRewardPack.rewardsData.Any(x => x.type == RewardType.Nothing)) {
						// The same points key is written a second time, now as Received, after the
						// Closed entry above.
						saveItem.AddDefaultRewardItem(ShopData.data[i].needPoints, UIVDElementState.Received);
					}
				}
			}

			if (saveItem.eliteRewardItems.Count < 1) {
				for (int i = 0; i < ShopData.data.Length; i++) {
					saveItem.AddEliteRewardItem(ShopData.data[i].needPoints, UIVDElementState.Closed);
				}
			}
		}

		/// <summary>
		/// Looked up by event id on every access; a universalSave of any other type is replaced by
		/// a new VDSaveItem, discarding what it held.
		/// </summary>
		public VDSaveItem SaveItem {
			get {
				SpecialEventSaveItem eventItem = StorageController.Instance.SavesData.SpecialEvents.GetOrCreateById(id);
				if (eventItem.universalSave == null || !(eventItem.universalSave is VDSaveItem)) {
					eventItem.universalSave = new VDSaveItem();
				}
				return eventItem.universalSave as VDSaveItem;
			}
		}

		/// <summary>
		/// Before the player has started, or when the pass conditions fail, the start popup opens
		/// (with this event as its argument) instead of the base icon behaviour.
		/// </summary>
		public override void OnIconClick() {
			bool check = PassConditions();

			if (check && IsUserStartEvent()) {
				base.OnIconClick();
			} else {
				ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_startPopUpName, null, new object[] { this });
			}
		}

		public override void ShowPopupImmediately() {
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_startPopUpName, null, new object[] { this });
		}

		/// <summary>
		/// While the event is available the modificator is activated right away and reported with
		/// the modificator event's seconds left; with no ModificatorPart nothing happens.
		/// </summary>
		public void ActivateModificator(ModificatorDTO data, string sourceId) {
			if (IsAvailable()) {
				ModificatorPart _modificatorPart = GetPart<ModificatorPart>();
				if (_modificatorPart != null) {
					_modificatorPart.CurrentModificator.ActivateModificator(data.modDuration, data.modValue);

					VDModificatorEventItem _vDModificatorEventItem = GameController.Instance.SpecialEvents.GetSpecialItemById(_modificatorEventId) as VDModificatorEventItem;

					if (_vDModificatorEventItem != null) {
						EventManager.Instance.Call<IVDAnalytics>((IVDAnalytics x) =>
						x.OnVDX2Activate(_vDModificatorEventItem.GetSecondsLeft(), SaveItem.levelEvent, sourceId)
						);

					}
				}
			} else {
				// While unavailable only the duration is banked and the requested value is
				// dropped; calls add up, e.g. 60 then 120 bank 180 seconds for OnUserStartEvent.
				SaveItem.modDelayedDuration += data.modDuration;
			}
		}

		/// <summary>
		/// Marks the event started, resets the completed-level counter and replays any banked
		/// duration under the source id delayedX2.
		/// </summary>
		public void OnUserStartEvent() {
			VDSaveItem save = SaveItem;
			save.isUserStartEvent = true;
			save.levelEvent = 0;
			if (save.modDelayedDuration > 0) {
				ModificatorDTO data = new ModificatorDTO() {
					eventId = id,
					modDuration = save.modDelayedDuration,
					modValue = _modDelayedValue
				};
				ActivateModificator(data, "delayedX2");
				// Cleared after the replay so the same banked time cannot be applied twice.
				save.modDelayedDuration = 0;
			}

			EventManager.Instance.Call<IVDAnalytics>((IVDAnalytics x) => x.OnVDStart());
		}

		/// <summary>
		/// Example: count 5 with a multiplier of 2 active gives modCount 10; goalCount first gains
		/// 5, then the extra 5, 10 in total.
		/// </summary>
		public void AddCollectedPointsToSave(int count) {
			VDSaveItem saveItem = SaveItem;
			saveItem.goalCount += count;

			// Zero or negative counts change goalCount by the raw amount only and leave both
			// LastAdded properties untouched.
			if (count > 0) {
				bool _modActive = CurrentModificator.IsModificatorActive();
				int modCount = count * (!_modActive ? 1 : CurrentModificator.ModificatorValue);
				saveItem.goalCount += modCount - count;

				LastAddedScores = count;
				LastAddedScoresIncludeMod = modCount;
			}
		}

		public void SetCollectedPointsToSave(int count) {
			VDSaveItem saveItem = SaveItem;
			saveItem.goalCount = count;
		}

		public int GetCollectedPointsFromSave() {
			VDSaveItem saveItem = SaveItem;
			return saveItem.goalCount;
		}

		public Sprite GetCurrencySprite() {
			return _currencySprite.GetSource();
		}

		/// <summary>
		/// Reads the running level's points from the VDMatch3TaskLogic part; these reach the save
		/// only when the level finishes.
		/// </summary>
		public int GetCurrentLevelPoints() {
			VDMatch3TaskLogic taskLogic = GetPart<VDMatch3TaskLogic>();
			return taskLogic.Points;
		}

		/// <summary>
		/// The event stops being available once every tier on both tracks is received.
		/// </summary>
		public override bool IsAvailable() {
			return base.IsAvailable() && !IsAllRewardsRecieved();
		}

		/// <summary>
		/// An empty track counts as not received, so a save not yet seeded by UpdateData never
		/// reads as finished.
		/// </summary>
		public bool IsAllRewardsRecieved() {
			VDSaveItem saveItem = SaveItem;
			bool defaultRec = saveItem.defaultRewardItems.Count > 0 && saveItem.defaultRewardItems.All(x => x.Value == UIVDElementState.Received);
			bool eliteRec = saveItem.eliteRewardItems.Count > 0 && saveItem.eliteRewardItems.All(x => x.Value == UIVDElementState.Received);
			return defaultRec && eliteRec;
		}

		public bool IsUserHasElitePass() {
			VDSaveItem save = SaveItem;
			return save.HasElitePass;
		}

		public IIapProduct GetIapProduct() {
			return IapController.Instance.ProductsStorage.GetItemByProductKey(_iapProductKey);
		}

		public void OnElitePassPurchased() {
			VDSaveItem save = SaveItem;
			save.HasElitePass = true;
		}

		public bool IsLevelFueCompleted() {
			return !FueUtils.CheckFUEFlags(SaveItem.FUE, VDFUEFlags.None, VDFUEFlags.VD2020_FueLevel);
		}

		public override void OnGameEvent(GameEventArgs args) {
			base.OnGameEvent(args);
			switch (args.eventType) {
				case GameEventType.LevelCompleted:
					OnLevelCompleted(args as LevelCompletedEventArgs);
					break;
			}
		}

		/// <summary>
		/// Only completed Basic levels advance levelEvent and report the saved points; the trigger
		/// id records whether the multiplier was active.
		/// </summary>
		private void OnLevelCompleted(LevelCompletedEventArgs levelCompletedEventArgs) {
			VDSaveItem save = SaveItem;
			if (levelCompletedEventArgs.isCompleted && levelCompletedEventArgs.type.match3Type == Match3Type.Basic) {

				save.levelEvent++;

				ProductMovementSource source = new ProductMovementSource() {
					action = ProductAction.Rewarded,
					triggerId = !CurrentModificator.IsModificatorActive() ? "valentine_tile" : "valentine_tile_x2",
					triggerSourceId = "events"
				};

				EventManager.Instance.Call<IProductMovementAnalytics>((x) => x.TrackProductMovement("common", LastAddedScoresIncludeMod, SaveItem.goalCount, source));
			}

			// Runs after failed levels too, reopening the event dialog in GardenScene once the
			// player has started.
			if (IsUserStartEvent() && _showEventDialogAfterLevelComplete && GameManager.SceneModule.CurrentScene.Equals("GardenScene")) {
				ShowPopup(false, null, false);
			}
		}

		/// <summary>
		/// Grants the pack, marks the elite tier Received and saves before analytics and UI, so the
		/// claim persists even if later steps fail.
		/// </summary>
		public void OnGetEliteReward(int neededScore, SimpleRewardPack rewpack) {
			ReceiveReward(rewpack.GetRewards());
			SaveItem.AddEliteRewardItem(neededScore, UIVDElementState.Received);
			StorageController.Instance.SaveAll(false, false);

			for(int i = 0; i < rewpack.rewardsData.Count; i++) {
				RewardData data = rewpack.rewardsData[i];
				string prizeName = !string.IsNullOrEmpty( data.itemId ) ? data.itemId : data.type.ToString();
				string prizeType = "elite";

				// One prize event per reward entry, named by its item id or, when that is empty,
				// by its reward type.
				EventManager.Instance.Call<IVDAnalytics>((IVDAnalytics x) => x.OnVDPrize(rewpack.name, prizeName, prizeType, SaveItem.levelEvent));
			}
		
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_rewardPopUpName, null, new object[] { this, null, rewpack.GetRewards() });

			// The main event dialog, found by popupName, is closed so the reward popup opened just
			// above is shown on its own.
			BaseDialog vdPopup = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(popupName);
			if (vdPopup != null) {
				vdPopup.Close();
			}

			// Claiming the last open tier on either track ends the event.
			if (IsAllRewardsRecieved()) {
				EndEvent();
			}
		}

		/// <summary>
		/// Same flow as OnGetEliteReward, applied to the default track and reported with the prize
		/// type default.
		/// </summary>
		public void OnGetDefaultReward(int neededScore, SimpleRewardPack rewpack) {
			ReceiveReward(rewpack.GetRewards());
			SaveItem.AddDefaultRewardItem(neededScore, UIVDElementState.Received);
			StorageController.Instance.SaveAll(false, false);


			for(int i = 0; i < rewpack.rewardsData.Count; i++) {
				RewardData data = rewpack.rewardsData[i];
				string prizeName = !string.IsNullOrEmpty( data.itemId ) ? data.itemId : data.type.ToString();
				string prizeType = "default";

				EventManager.Instance.Call<IVDAnalytics>((IVDAnalytics x) => x.OnVDPrize(rewpack.name, prizeName, prizeType, SaveItem.levelEvent));
			}

			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_rewardPopUpName, null, new object[] { this, null, rewpack.GetRewards() });

			BaseDialog vdPopup = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(popupName);
			if (vdPopup != null) {
				vdPopup.Close();
			}

			if (IsAllRewardsRecieved()) {
				EndEvent();
			}
		}

		private void ReceiveReward(IEnumerable<BaseReward> rewards) {
			foreach (BaseReward reward in rewards) {
				reward.ReceiveReward(default(RecieveRewardData));
			}
		}

		/// <summary>
		/// The end sequence runs once: it needs the player to have started and sets isEventEnd
		/// first; base.EndEvent still runs on every call.
		/// </summary>
		public override void EndEvent() {
			VDSaveItem save = SaveItem;
			if (!save.isEventEnd && IsUserStartEvent()) {
				save.isEventEnd = true;

				VDFinishCutScenePart cutScenePart = GetPart<VDFinishCutScenePart>();
				if (cutScenePart != null) {
					cutScenePart.PlayCutScene();
				}

				// Tiers left Opened are granted directly, and the end popup is queued only when at
				// least one was.
				bool conv = ConvertLeftRewards();
				if (conv) {
					ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(_endPopUpName, null, new object[] { this, null, conv });
				}
			}
			base.EndEvent();
		}

		/// <summary>
		/// Grants every Opened but unclaimed tier on both tracks, finding its pack by matching
		/// needPoints, and returns true when any tier was converted.
		/// </summary>
		public bool ConvertLeftRewards() {
			VDSaveItem saveItem = SaveItem;
			VDShopElement[] shopData = ShopData.data;
			List<int> rewDef = new List<int>();
			List<int> rewEl = new List<int>();
			foreach (KeyValuePair<int, UIVDElementState> item in saveItem.defaultRewardItems) {
				if (item.Value == UIVDElementState.Opened) {
					VDShopElement el = shopData.FirstOrDefault(x => x.needPoints == item.Key);
					List<RewardData> rData = el.defaultRewardPack.rewardsData;
					for(int i = 0; i < rData.Count; i++) {
						ConvertRewardToInbox(rData[i]);
					}
					rewDef.Add(item.Key);
				}
			}

			foreach (KeyValuePair<int, UIVDElementState> item in saveItem.eliteRewardItems) {
				if (item.Value == UIVDElementState.Opened) {
					VDShopElement el = shopData.FirstOrDefault(x => x.needPoints == item.Key);
					List<RewardData> rData = el.eliteRewardPack.rewardsData;
					for(int i = 0; i < rData.Count; i++) {
						ConvertRewardToInbox(rData[i]);
					}
					rewEl.Add(item.Key);
				}
			}

			// States are written after both loops because changing a Dictionary while enumerating
			// it throws InvalidOperationException.
			for (int i = 0; i < rewDef.Count; i++) {
				saveItem.defaultRewardItems[rewDef[i]] = UIVDElementState.Received;
			}

			for (int i = 0; i < rewEl.Count; i++) {
				saveItem.eliteRewardItems[rewEl[i]] = UIVDElementState.Received;
			}

			return rewDef.Count > 0 || rewEl.Count > 0;
		}

		/// <summary>
		/// Builds a reward object from raw reward data and receives it; data that yields no reward
		/// is skipped.
		/// </summary>
		private void ConvertRewardToInbox(RewardData rewardData) {
			BaseReward reward = BaseReward.CreateRewardByRewardData(rewardData);
			if (reward != null) {
				reward.ReceiveReward(default(RecieveRewardData));
			}
		}

		/// <summary>
		/// The main dialog is closed only while no action is running; the event is ended either
		/// way.
		/// </summary>
		public override void NotificationTimerEnd() {
			BaseDialog popup = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(popupName);
			if (popup != null && !ActionManager.Instance.IsRunning) {
				popup.Close();
			}

			EndEvent();
		}

		public override bool IsUserStartEvent() {
			return SaveItem.isUserStartEvent;
		}
	}
}
