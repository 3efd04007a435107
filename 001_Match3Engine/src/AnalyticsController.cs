/*
 * The analytics hub that the game's screens and controllers report to. TrackCustom sends an analytics
 * DTO (see AnalyticsEventProcessor) to DevToDev and to the back office, in that order; an event whose
 * name attribute leaves DevToDev out goes to the back office alone. The Track methods send the game's
 * named events (AnalyticsConstants) the same way. TutorialSteps tracks the tutorial's steps. Made at
 * the start; it stays across scenes, and a new player's start is the first tutorial step.
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;

public partial class AnalyticsController : MonoSingleton<AnalyticsController>
{
	[SerializeField]
	private TutorialStepsSequence _tutorialSteps;

	/// <summary>
	/// Init registers this field and the ones below with EventManager as one array, in the order
	/// they are declared here; each field is passed as it is set in the asset.
	/// </summary>
	[SerializeField]
	private SpecialEvents.Analytics.PatrickAnalyticsImpl _patrickAnalytics;

	// The other analytics' handlers of the game's events (the controller's assets, as Patrick's): each hears
	// the events of its kind through EventManager.
	[SerializeField]
	private SpecialEvents.Analytics.VDAnalyticsImpl _vdAnalytics;

	[SerializeField]
	private HalloweenAnalyticsImpl _halloweenAnalytics;

	[SerializeField]
	private SpecialEvents.Analytics.BattlePassAnalyticsImpl _battlePassAnalytics;

	[SerializeField]
	private SpecialEvents.Analytics.DailyTasksAnalyticsImpl _dailyTasksAnalytics;

	[SerializeField]
	private SpecialEvents.Analytics.TriggerableChestAnalyticsImpl _triggerableChestAnalytics;

	[SerializeField]
	private OffersAnalytics _offersAnalytics;

	[SerializeField]
	private PiggyBankAnalytics _piggyBankAnalytics;

	[SerializeField]
	private RateUsAnalytics _rateUsAnalytics;

	[SerializeField]
	private GameServerTrackerAnalyticsImpl _gameServerTrackerAnalytics;

	[SerializeField]
	private SpecialEvents.Analytics.LastChanceAnalyticsImpl _lastChanceAnalytics;

	[SerializeField]
	private ProductMovementAnalyticsImpl _productMovementAnalytics;

	[SerializeField]
	private Match3LevelAnalyticsImpl _match3LevelAnalytics;

	[SerializeField]
	private TeamsAnalyticsImpl _teamsAnalytics;

	[SerializeField]
	private IslandAnalyticsImpl _islandAnalytics;

	/// <summary>
	/// One processor serves every DTO; TrackCustom picks the sender for each call, so the processor
	/// keeps no sender of its own.
	/// </summary>
	private readonly IAnalyticsEventProcessor _processor = new AnalyticsEventProcessor();

	/// <summary>
	/// This is a composite of DevToDev's sender and the back-office sender, so each AddParam and
	/// Send reaches both services. Each Track method adds all of its parameters and then calls Send
	/// once with the event's name.
	/// </summary>
	private IAnalyticsCustomEventsSender _sender;

	/// <summary>
	/// The back-office sender is kept apart so that TrackCustom can route a DTO whose name
	/// attribute sets ignoreDevToDev to the back office alone.
	/// </summary>
	private IAnalyticsCustomEventsSender _backOfficeSender;

	/// <summary>
	/// This stays null until Init has run.
	/// </summary>
	public TutorialStepsAnalytics TutorialSteps { get; private set; }

	protected override void Init()
	{
		DontDestroyOnLoad(gameObject);
		_backOfficeSender = new BoEventSender(ResourceManager.GetGeneralSettings().DebugMode);
		// DevToDevSystem's instance has to exist at this point. Both senders are built before
		// TutorialSteps, which receives this controller, and before the new-player step below,
		// which sends through _sender.
		_sender = new CompositeEventSender(MonoSingleton<DevToDevSystem>.Instance.Sender, _backOfficeSender);
		TutorialSteps = new TutorialStepsAnalytics(this, _tutorialSteps);
		EventManager.Instance.AddHandlers(new IEventHandler[] { _patrickAnalytics, _vdAnalytics, _halloweenAnalytics,
			_battlePassAnalytics, _dailyTasksAnalytics, _triggerableChestAnalytics, _offersAnalytics, _piggyBankAnalytics,
			_rateUsAnalytics, _gameServerTrackerAnalytics, _lastChanceAnalytics, _productMovementAnalytics, _match3LevelAnalytics,
			_teamsAnalytics, _islandAnalytics });

		if (MonoSingleton<StorageController>.Instance.IsNewPlayer)
		{
			SendTutorialSequence(AnalyticsConstants.DTD_VALUE_TUTORIAL_SEQUENCE_STEP_NEW_USER);
		}
	}

	/// <summary>
	/// The attribute is read from the runtime type of dto, not from T, so a DTO passed as a base
	/// type is named by its own class. With no attribute the composite sender is chosen, and the
	/// processor then logs an error and sends nothing. A null dto throws at GetType.
	/// </summary>
	public void TrackCustom<T>(T dto)
	{
		AnalyticsEventNameAttribute eventName = AnalyticsEventProcessor.GetEventName(dto.GetType());
		_processor.ProcessEvent(eventName != null && eventName.ignoreDevToDev ? _backOfficeSender : _sender, dto);
	}

	/// <summary>
	/// Unlike most events here, this one carries no level parameter, only the step id.
	/// </summary>
	public void SendTutorialSequence(int stepId)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_TUTORIAL_STEP_ID, stepId);
		_sender.Send(AnalyticsConstants.DTD_EVENT_TUTORIAL_SEQUENCE);
	}

	public void TrackTournamentTutorialSequence(int stepId)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_TUTORIAL_STEP_ID, stepId);
		_sender.Send(AnalyticsConstants.DTD_EVENT_TOURNAMENT_TUTOR_SEQUENCE);
	}

	public void TrackTournamentScreen(string screenId)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SCREEN_ID, screenId);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_TOURNAMENT_SCREEN);
	}

	/// <summary>
	/// This sends the same event name as TrackTournamentScreen. The two are told apart by which
	/// parameter is set: the click target here, or the screen id there.
	/// </summary>
	public void TrackTournamentClickOn(string target)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_CLICK, target);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_TOURNAMENT_SCREEN);
	}

	/// <summary>
	/// The level and coin balance are read at the moment of the call. The balance includes amount
	/// only if the caller has already added the coins to Progress.
	/// </summary>
	public void TrackCoinsEarned(int amount, string sourceId, string category)
	{
		ProgressData progress = MonoSingleton<StorageController>.Instance.Progress;
		var txn = new CoinsTxnData();
		txn.sourceId = sourceId;
		txn.category = category;
		txn.amount = amount;
		txn.level = progress.Match3Level;
		txn.coinsBalance = progress.Coins;

		_sender.AddParam(AnalyticsConstants.DTD_PARAM_ACTION_ID, AnalyticsConstants.DTD_VALUE_ACTION_RECEIVED);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SOURCE_ID, txn.sourceId);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_CATEGORY_LOWERCASE, txn.category);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_AMOUNT_LOWERCASE, txn.amount);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_LEVEL_ID_LOWERCASE, txn.level);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_COINS_BALANCE_LOWERCASE, txn.coinsBalance);
		// The currency name constant is used as the event name.
		_sender.Send(AnalyticsConstants.DTD_CURRENCY_NAME_COINS_LOWERCASE);
	}

	public void TryAgainBundlesLoading()
	{
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_TRY_AGAIN_BUNDLES_LOADING);
	}

	public void TrackShare(SocialShareType type, string id, bool success)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SHARE_TYPE, type.ToString());
		// A null or empty id is sent as the none value, and success is sent as 1 or 0.
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SHARE_ITEM, string.IsNullOrEmpty(id) ? AnalyticsConstants.DTD_VALUE_NONE : id);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SHARE_RESULT, success ? 1 : 0);
		_sender.Send(AnalyticsConstants.DTD_EVENT_SHARE);
	}

	public void TrackRateApp(RateUsLocation location, int stars, bool storeProceed)
	{
		// Only FromSettings is reported as the settings source; every other location is reported
		// as the popup.
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SOURCE_ID, location == RateUsLocation.FromSettings
			? AnalyticsConstants.DTD_VALUE_RATE_APP_FROM_SETTINGS
			: AnalyticsConstants.DTD_VALUE_RATE_APP_FROM_POPUP);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_STARS_LOWERCASE, stars);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_STORE_PROCEED, storeProceed ? 1 : 0);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_RATE_US);
	}

	public void TrackQuestByFrendiesStarted(string questId, int frendies)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_QUEST_ID, questId);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_TYPE_LOWERCASE, AnalyticsConstants.DTD_VALUE_QUEST_TYPE_FRIENDIES);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SPENT, frendies);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_QUEST);
	}

	public void TrackPN(string token)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_PUSH_TYPE, AnalyticsConstants.DTD_VALUE_PUSH_TYPE_REMOTE);
		// A missing token is sent as the none value, so the event always carries the token
		// parameter.
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_TOKEN, token ?? AnalyticsConstants.DTD_VALUE_NONE);
		_sender.Send(AnalyticsConstants.DTD_EVENT_PUSH_RECEIVED);
	}

	public void TrackPNToken(string token)
	{
		// TrackPNToken and TrackPNTokenError share one event and differ by the enabled flag: 1
		// with the token, or 0 with the error.
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_ENABLED, 1);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_TOKEN, token ?? AnalyticsConstants.DTD_VALUE_NONE);
		_sender.Send(AnalyticsConstants.DTD_EVENT_PUSHES_ENABLED);
	}

	public void TrackPNTokenError(string error)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_ENABLED, 0);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_ERROR, error ?? AnalyticsConstants.DTD_VALUE_NONE);
		_sender.Send(AnalyticsConstants.DTD_EVENT_PUSHES_ENABLED);
	}

	public void TrackPNPopup(bool accepted)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_ACCEPT, accepted ? 1 : 0);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_PUSH_POPUP);
	}

	public void TrackMemoryWarningReceived()
	{
		AddLevel();
		// The seconds since startup are truncated, so 125.7 is sent as 125.
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SESSION_TIME, (int)Time.realtimeSinceStartup);
		_sender.Send(AnalyticsConstants.DTD_EVENT_MEMORY_WARNING_RECEIVED);
	}

	public void TrackLevelFeedback(int level, int stars)
	{
		// The level comes from the caller rather than from AddLevel, so it can describe a level
		// other than the player's current one.
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_LEVEL, level);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_STARS, stars);
		_sender.Send(AnalyticsConstants.DTD_EVENT_LEVEL_FEEDBACK);
	}

	public void TrackFriendsInvite(InvitationType type, bool allFriends, int amount)
	{
		StorageController storage = MonoSingleton<StorageController>.Instance;
		var invite = new InviteParams();
		invite.type = type;
		invite.amount = amount;
		invite.balanceParams = new BalanceParams();
		invite.balanceParams.FillParams(storage.SavesData);
		invite.lives = storage.Progress.Hearts;
		invite.isDepositor = storage.IAPHistory.IsDepositor();

		_sender.AddParam(AnalyticsConstants.DTD_PARAM_TYPE_LOWERCASE, GetInviteTypeName(invite.type));
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_AMOUNT_LOWERCASE, invite.amount);
		// Each currency balance becomes its own parameter, numbered from 1. With two balances, the
		// format is filled with 1 and then 2.
		for (int i = 0; i < invite.balanceParams.CurrencyBalance.Count; i++)
		{
			_sender.AddParam(string.Format(AnalyticsConstants.DTD_PARAM_CURRENCY, i + 1), invite.balanceParams.CurrencyBalance[i]);
		}
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_LIVES, invite.lives);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_IS_DEPOSITOR, invite.isDepositor ? 1 : 0);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_INVITE);

		// Only after the invite event is sent does the all-friends case reach the
		// GameServerTracker part through OnAllFriendsInvited.
		if (allFriends)
		{
			OnAllFriendsInvited();
		}
	}

	public void TrackNewFriendsInvited(int previousCount, int count)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_FRIENDS_AMOUNT_LOWERCASE, count);
		// This sends the total and the number newly added. Going from 3 friends to 5 sends 5 and
		// 2.
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_AMOUNT_LOWERCASE, count - previousCount);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_INVITATION_FFIENDIES);
		OnNewFriendsInvited(previousCount, count);
	}

	public void TrackReward(BaseReward reward, string sourceId, string category)
	{
		// A single reward is wrapped in a one-item list, so it produces the same numbered
		// parameters as a group: reward 1 and its amount.
		TrackReward(new RewardsList(new System.Collections.Generic.List<BaseReward> { reward }), sourceId, category);
	}

	/// <summary>
	/// One event for the rewards received together, numbered from 1 with their amounts.
	/// </summary>
	public void TrackReward(RewardsList rewards, string sourceId, string category)
	{
		// The reward at index i is sent under number i + 1. An empty list still sends the event,
		// carrying only the source, category and level.
		for (int i = 0; i < rewards.Rewards.Count; i++)
		{
			var reward = new RewardParams();
			reward.rewardId = rewards.Rewards[i].GetAnalyticsName();
			reward.amount = rewards.Rewards[i].GetAmount();
			_sender.AddParam(string.Format(AnalyticsConstants.DTD_PARAM_REWARD_ID_FORMAT, i + 1), reward.rewardId);
			_sender.AddParam(string.Format(AnalyticsConstants.DTD_PARAM_REWARD_ID_AMOUNT_FORMAT, i + 1), reward.amount);
		}
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SOURCE_ID, sourceId);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_CATEGORY_LOWERCASE, category);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_PARAM_REWARD);
	}

	public void TrackTournamentResult(TournamentResultData result)
	{
		var dto = new AnalyticsDto.TournamentEndDto();
		dto.levelId = result.level;
		dto.isClientDepositor = result.isDepositor;
		dto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
		dto.ranking = result.rank;
		dto.finalScore = result.score;
		// A group id that is null or not numeric leaves groupId at 0, because TryParse writes 0
		// when it fails.
		int.TryParse(result.groupId, out dto.groupId);
		dto.tournamentType = (int)result.type;
		// This goes through TrackCustom, so TournamentEndDto's name attribute decides whether
		// DevToDev receives it.
		TrackCustom(dto);
	}

	public void TrackDayFinished(string chapterId, int dayId)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_LOCATION_ID, chapterId);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_DAY, dayId);
		_sender.Send(AnalyticsConstants.DTD_EVENT_DAY_FINISHED);
	}

	public void FrendiesForFriendsReceived(int friends, int frendies)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_FRIENDS_AMOUNT_LOWERCASE, friends);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_AMOUNT_LOWERCASE, frendies);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_FRIENDIES);
	}

	/// <summary>
	/// The GameServerTracker part implements this and the declaration below, passing both to
	/// gsTracker.
	/// </summary>
	partial void OnAllFriendsInvited();

	partial void OnNewFriendsInvited(int previousCount, int count);

	private void AddLevel()
	{
		// This reads the player's current match-3 level from Progress each time it is called.
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_LEVEL_ID_LOWERCASE, MonoSingleton<StorageController>.Instance.Progress.Match3Level);
	}

	private static string GetInviteTypeName(InvitationType type)
	{
		switch (type)
		{
			case InvitationType.ReminderBetweenLevels:
				return AnalyticsConstants.DTD_INVITE_TYPE_REMINDER_BETWEEN_LEVELS;
			case InvitationType.Reward:
				return AnalyticsConstants.DTD_INVITE_TYPE_REWARD;
			case InvitationType.ReminderLivesPopup:
				return AnalyticsConstants.DTD_INVITE_TYPE_REMINDER_LIVES_POPUP;
			// Any invitation type not listed above is reported under the main-scene name.
			default:
				return AnalyticsConstants.DTD_INVITE_TYPE_MAIN_SCENE;
		}
	}
}
