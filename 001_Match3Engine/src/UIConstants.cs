/*
 * Holds compile-time constants that other code uses as identifiers, so each name is spelled once
 * instead of being repeated as literals. The UI_NOTIFICATION_KEY_ group supplies the keys and
 * parent keys of the notifiers built by UINotificationLoader. Because these are const, each value
 * is copied into calling code at compile time, so changing a value needs those callers rebuilt
 * before they see it.
 */
using System;

/// <summary>
/// The class holds only const members, which are read through the type name; no instance is needed
/// to use them.
/// </summary>
public class UIConstants
{
	/// <summary>
	/// This is an int, so dividing an int by it truncates unless one side is cast: 250 / 100 gives
	/// 2, not 2.5.
	/// </summary>
	public const int REFERENCE_PIXELS_PER_UNIT = 100;
	
	/// <summary>
	/// Code that looks up windows or dialogs compares these string values, not the constant names,
	/// so renaming a constant is safe but changing its value changes what is matched.
	/// </summary>
	public const string WINDOW_UI_ROOT = "UIRoot";

	public const string WINDOW_SCENE_LOADING_SCREEN = "SceneLoadingScreen";
	
	public const string WINDOW_BUNDLES_LOADING_SCREEN = "BundlesLoadingScreen";
	
	public const string WINDOW_START_SCREEN = "StartScreen";
	
	public const string DIALOG_GAME_FUE = "GameFUEDialog";
	
	public const string DIALOG_GAME_INFO = "GameInfoDialog";
	
	public const string DIALOG_QUIT_GAME = "QuitGameDialog";
	
	public const string HUD_CONTROLLER = "HUDController";

	public const string HUD_PVP_CONTROLLER = "HUDPvPController";
	
	public const string WINDOW_GAME_UI = "GameUI";

	public const string WINDOW_MATCH3_GAME_UI = "Match3Window";
	
	public const string WINDOW_MATCH3_ROOT = "Match3PopupsRoot";
	
	public const string DIALOG_CONFIRM_BY_KEYS = "ConfirmUnlockQuestByKeysDialog";

	public const string WINDOW_MAIN_MENU_PANEL = "MainMenuPanel";
	
	public const string DIALOG_UNLOCK_CONDITION = "UnlockConditionHintDialog";
	
	public const string DIALOG_JOURNAL = "JournalDialog";
	
	public const string WINDOW_WARDROBE = "WardrobeDialog";

	/// <summary>
	/// This holds the same string as UI_NOTIFICATION_KEY_MAGIC_BOX, so a comparison by value cannot
	/// tell the two constants apart.
	/// </summary>
	public const string WINDOW_MAGICBOX = "MagicBox";
	
	public const string WINDOW_STARTMATCH3 = "Match3StartWindow";
	
	public const string DIALOG_CHARACTER_DIALOGUE = "CharacterDialog";
	
	public const string DIALOG_CUSTOMIZE_BUILDING = "CustomizeBuildingDialog";
	
	public const string DIALOG_PREVIEW_PURCHASE = "PreviewDialog";
	
	public const string DIALOG_BANK = "BankDialog";
	
	public const string DIALOG_FULLSCREEN_EFFECT = "FullscreenEffectDialog";

	/// <summary>
	/// Passing true to Obsolete makes any reference to this constant a compile error rather than a
	/// warning, and the message names the replacement.
	/// </summary>
	[Obsolete("Use WINDOW_TASK_FOR_LEVEL_ADVANCED instead", true)]
	public const string WINDOW_TASK_FOR_LEVEL = "TasksForLevel";

	/// <summary>
	/// This dialog value and WINDOW_TASK_FOR_LEVEL_ADVANCED below are different strings despite
	/// their similar names. Both obsolete constants point to the WINDOW one.
	/// </summary>
	public const string DIALOG_TASK_FOR_LEVEL_ADVANCED = "Match3LevelDialog";

	public const string WINDOW_TASK_FOR_LEVEL_ADVANCED = "UIMatch3LevelWindow";

	public const string DIALOG_TASK_PANEL = "TaskPanelDialog";
	
	public const string DIALOG_DEFAULT_MAIL_DIALOG = "DefaultMailDialog";

	public const string DIALOG_COMPLETE_LEVEL = "CompleteLevelDialog";
	
	public const string DIALOG_NOT_ENOUGH_KEYS = "NotEnoughKeysDialog";
	
	public const string DIALOG_OUT_OF_MOVES = "OutOfMovesDialog";
	
	public const string DIALOG_LIZARD_RUN_AWAY = "LizardRunAwayDialog";
	
	public const string WINDOW_TIME_UP = "TimeUp";
	
	public const string DIALOG_QUIT_MATCH3 = "QuitMatch3Dialog";
	
	public const string DIALOG_QUIT_MATCH3_PVP = "QuitMatch3PvPDialog";
	
	public const string DIALOG_TRY_LEVEL_AGAIN = "TryLevelAgainDialog";
	
	public const string DIALOG_BUY_BOOSTER = "BuyBoosterDialog";
	
	public const string DIALOG_BOOSTER_INFO = "BoosterInfoDialog";
	
	public const string DIALOG_SETTINGS = "SettingsDialog";
	
	public const string DIALOG_BOOSTER_UNLOCKED = "BoosterUnlockedDialog";
	
	public const string DIALOG_FACEBOOK_BACKGROUND = "FacebookBackgroundDialog";
	
	public const string DIALOG_WAIT_BACKGROUND = "WaitBackgroundDialog";

	public const string WINDOW_PET_REWARD = "PetRewardPopup";

	public const string DIALOG_CONFIRM_PURCHASE = "ConfirmPurchaseDialog";

	public const string DIALOG_SKIN_CUSTOMIZE = "SkinCustomizeDialog";
	
	public const string DIALOG_DAILY_BONUS = "DailyBonusDialog";

	public const string DIALOG_CHEATS = "CheatsDialog";

	public const string DIALOG_ONE_REEL_SHOW = "OneReelCompletePart";
	
	public const string DIALOG_GOLDEN_ORS = "GoldenORSMainDialog";
	
	public const string DIALOG_GOLDEN_ORS_INFO = "GoldenORSInfoDialog";
	
	public const string DIALOG_GOLDEN_ORS_REWARD = "GoldenORSRewardDialog";
	
	public const string POPUP_HINT = "HintDialog";

	/// <summary>
	/// Like WINDOW_TASK_FOR_LEVEL, any use fails to compile and the message redirects to
	/// WINDOW_TASK_FOR_LEVEL_ADVANCED.
	/// </summary>
	[Obsolete("Use WINDOW_TASK_FOR_LEVEL_ADVANCED instead", true)]
	public const string WINDOW_TASK_FOR_SEQ_LEVEL = "SeqLevelTasks";
	
	public const string WINDOW_COMPLETE_SEQUENCE = "SequenceComplete";
	
	public const string WINDOW_COMPLETE_SEQ_LEVEL = "SeqLevelComplete";

	public const string DIALOG_TOURNAMENT_RATING = "TournamentRatingDialog";

	public const string WINDOW_OUT_OF_MOVES_SEQ_LEVEL = "SeqLevelOutOfMoves";
	
	public const string WINDOW_TIME_UP_SEQ_LEVEL = "SeqLevelTimeUp";
	
	public const string WINDOW_TRY_SEQUENCE_AGAIN = "TrySequenceAgain";
	
	public const string POPUP_DEFAULT = "DefaultPopup";
	
	public const string DIALOG_BANK_INFO = "BankInfoDialog";
	
	public const string POPUP_BANK = "BankPopup";
	
	public const string DIALOG_USER_INPUT = "UserInputDialog";
	
	public const string DIALOG_LIVES = "LivesDialog";
	
	public const string DIALOG_MORE_LIVES = "MoreLivesDialog";

	/// <summary>
	/// The string value is spelled differently from the constant's name, so a text search for uses
	/// must go by the value itself.
	/// </summary>
	public const string DIALOG_ASK_SEND_LIVES = "AskSendLifesDialog";
	
	public const string DIALOG_INVITE = "InviteDialog";
	
	public const string DIALOG_FB_LOGIN = "FacebookSignInDialog";
	
	public const string DIALOG_LIVES_INBOX = "LivesInboxDialog";

	public const string DIALOG_LIVES_FULL = "LivesFullDialog";
	
	public const string POPUP_RECEIVE_KEYS = "ReceiveKeys";
	
	public const string DIALOG_LOST_CONNECTION = "LostConnectionDialog";
	
	public const string DIALOG_SUCCESS = "SuccessDialog";
	
	public const string POPUP_CHANGE_SKIN = "ChangeSkin";
	
	public const string DIALOG_COPY_FB_ID = "FBCopyIdDialog";
	
	public const string POPUP_FUE = "FUE";
	
	public const string DIALOG_SAVES_RESOLVER = "SavesResolverDialog";
	
	public const string DIALOG_MATCH3_ALICE = "Match3AliceDialog";

	public const string DIALOG_RATE_US = "RateUsDialog";
	public const string DIALOG_FOLLOW_US = "FollowUsDialog";

	public const string DIALOG_RECOMMENDED_UPDATED = "RecommendedUpdateDialog";
	public const string DIALOG_FORCED_UPDATED = "ForcedUpdateDialog";

	public const string DIALOG_INVITE_FRIENDS = "InviteFriendsDialog";
	
	public const string POPUP_FRENDIES = "Frendies";

	public const string DIALOG_THANKS_FOR_PURCHASE = "ThankForPurchaseDialog";

	public const string POPUP_DAILY_CHALLENGES = "DailyChallengesPopup";

	public const string POPUP_CHALLENGE_PROGRESS = "ChallengeProgressPopup";
	
	public const string POPUP_CHALLENGE_REWARD = "ChallengeRewardPopup";

	public const string DIALOG_REWARDED_VIDEO = "RewardedVideoDialog";
	
	public const string POPUP_FB_LOGIN_REQUIRED = "FBLoginRequired";
	
	public const string DIALOG_RESOLVE_CONFIRMATION = "ResolveConfirmationDialog";
	
	public const string SERVICE_DIALOG = "ServiceDialog";

	public const string DIALOG_REWARD_RECEIVED = "RewardReceivedDialog";
	
	public const string DIALOG_GAME_UPDATED = "GameUpdatedDialog";
	
	public const string POPUP_MATCH3_FUE = "Match3FUEDialog";
	
	public const string DIALOG_INFORMATION = "InformationDialog";
	
	public const string DIALOG_SHARE_MOTIVATION = "ShareMotivationDialog";
	
	public const string POPUP_FINISH_TOURNAMENT = "FinishTournamentPopUp";
	
	public const string POPUP_TOURNAMENT_INFO = "TournamentInfoPopUp";
	
	public const string DIALOG_LEVEL_FEEDBACK = "LevelFeedbackDialog";
	
	public const string DIALOG_ASK_FOR_PUSHES = "AskForPushesDialog";
	
	public const string DIALOG_TOURNAMENT_FUE = "TournamentFUEDialog";

	public const string POPUP_TOURNAMENT_REWARD = "TournamentReward";
	
	public const string DIALOG_TOURNAMENT_START_1 = "TournamentStart1Dialog";

	public const string DIALOG_TOURNAMENT_START_2 = "TournamentStart2Dialog";

	public const string DIALOG_TOURNAMENT_NOT_AVAILABLE = "TournamentNotAvailableDialog";
	
	public const string DIALOG_PURCHASE_ANIMATION = "ReceiveRewardAnimationDialog";
	
	public const string DIALOG_INVITATION_DIALOG = "InvitationDialog";

	public const string DIALOG_CUTSCENE_DIALOG = "CutSceneDialog";
	
	public const string DIALOG_CALENDAR = "CalendarDialog";

	public const string MAP_DIALOG = "MapResortDialog";

	public const string POPUP_ROULETTE = "Roulette";

	public const string DIALOG_ROULETTE_REWARD = "RouletteRewardDialog";

	public const string DIALOG_PN_REWARD = "PNRewardDialog";

	public const string DIALOG_SUBSCRIPTION_MAIN = "SubscriptionsDialog";

	public const string DIALOG_SUBSCRIPTION_PREWIEW = "SubscriptionsPreviewDialog";
	
	public const string DIALOG_TOURNAMENT_RESULT = "TournamentResultDialog";
	
	public const string DIALOG_TOURNAMENT_FUE_RESULT = "FUETournamentResultDialog";
	
	public const string DIALOG_WAITING = "WaitingDialog";
	
	public const string POPUP_CRAFTED_BOSTERS = "CraftedBoosters";
	
	public const string DIALOG_MATCH3_FUE_ANIMATION = "Match3FUEAnimationDialog";
	
	public const string DIALOG_DETAIL_REWARD = "DetailRewardDialog";
	
	public const string DIALOG_DETAIL_REWARD_FOR_EVENT = "DetailRewardDialogForEvent";
	
	public const string DIALOG_TOOLTIP_DIALOG = "ToolTipMessageDialog";

	public const string DIALOG_REWARDS_ANIM_SUPPORT = "RewardsAnimSupportDialog";

	public const string DIALOG_QUEST_REWARD = "QuestRewardDialog";

	public const string SIMPLE_INFO_DIALOG = "SimpleInfoDialog";

	public const string DIALOG_REDIRECT_TO_SCENE = "RedirectToSceneDialog";

	/// <summary>
	/// UINotificationLoader uses this key as the parent key of the quests, story photos, historical
	/// photos, friends and shop notifiers.
	/// </summary>
	public const string UI_NOTIFICATION_KEY_JOURNAL = "Journal";
	
	public const string UI_NOTIFICATION_KEY_QUESTS = "Quests";
	
	public const string UI_NOTIFICATION_KEY_STORY_PHOTOS = "StoryPhotos";
	
	public const string UI_NOTIFICATION_KEY_HISTORICAL_PHOTOS = "HistoricalPhotos";
	
	public const string UI_NOTIFICATION_KEY_FRIENDS = "Friends";

	public const string UI_NOTIFICATION_KEY_SHOP = "Shop";
	
	/// <summary>
	/// UINotificationLoader uses this key as the parent of the wardrobe notifier. Its value equals
	/// WINDOW_MAGICBOX.
	/// </summary>
	public const string UI_NOTIFICATION_KEY_MAGIC_BOX = "MagicBox";
	
	public const string UI_NOTIFICATION_KEY_WARDROBE = "Wardrobe";

	public const string UI_NOTIFICATION_KEY_PETS = "Pets";

	public const string UI_NOTIFICATION_KEY_SUPER_GARDEN = "SuperGarden";

	public const string UI_NO_MAIN_QUESTS = "NoQuestsAvailable";
	
	public const string UI_SIDE_QUEST_AVAILABLE = "SideQuestsAvailable";
	
	public const string UI_FRENDIES_QUEST_AVAILABLE = "FrendiesQuestsAvailable";
	
	public const string DIALOG_INVITE_LINK_COPIED = "SimplePopupInviteLinkCopiedDialog";

	public const string POPUP_PIGGY_BANK = "PiggyBankDialog";

	public const string POPUP_PIGGY_BANK_HELPER = "PiggyBankHelperPopup";

	public const string POPUP_PIGGY_BANK_CONFIRM = "PiggyBankConfirmDialog";

	public const string POPUP_PIGGY_BANK_POINT = "PiggyBankPointDialog";

	public const string DIALOG_INDEPENDENCE_DAY = "IndependenceDayDialog";

	public const string DIALOG_INDEPENDENCE_DAY_INFO = "IndependenceDayInfoDialog";

	public const string DIALOG_LABRADOR_VALENTINESDAY_MAIN = "LabradorMainDialogValentinesDay";

	public const string COMPLETE_AREA = "ChapterCompletedRewardDialog";

	public const string DIALOG_SCOOTER_TOURNAMENT_START = "ScooterTournamentStartDialog";

	public const string DIALOG_SCOOTER_TOURNAMENT_INFO = "ScooterTournamentInfoDialog";

	public const string DIALOG_SCOOTER_TOURNAMENT_RATING = "ScooterTournamentRatingDialog";

	public const string DIALOG_SCOOTER_TOURNAMENT_RESULT = "ScooterTournamentResultDialog";
	
	public const string DIALOG_PART_TOURNAMENT_SCORE = "CompleteLevelTnmntScorePart";

	public const string DIALOG_PART_TOURNAMENT_POINTS_IN_MATCH3 = "TournamentPointsInMatch3DialogPart";

	public const string DIALOG_PART_TOURNAMENT_LOSE_POINTS = "TournamentLosePointsDialogPart";

	public const string DIALOG_ICE_CREAM_TOURNAMENT_START = "IceCreamTournamentStartDialog";

	public const string DIALOG_ICE_CREAM_TOURNAMENT_INFO = "IceCreamTournamentInfoDialog";

	public const string DIALOG_ICE_CREAM_TOURNAMENT_RATING = "IceCreamTournamentRatingDialog";

	public const string DIALOG_EASTER_TOURNAMENT_START = "EesterTournamentStartDialog";

	public const string DIALOG_EASTER_TOURNAMENT_INFO = "EasterTournamentInfoDialog";

	public const string DIALOG_EASTER_TOURNAMENT_RATING = "EasterTournamentRatingDialog";

	public const string DIALOG_TEAMS_BUBBLE = "TeamBubbleDialog";

	public const string DIALOG_TEAMS_SEARCH = "TeamSearchDialog";

	public const string DIALOG_TEAMS_TAB = "TeamsMainDialog";

	public const string DIALOG_CREATE_TEAM = "TeamCreateDialog";

	public const string DIALOG_TEAM_EDIT = "TeamEditDialog";

	public const string DIALOG_TEAM_LEAVE = "TeamLeaveDialog";

	public const string DIALOG_TEAM_LEAVE_CONFIRM = "TeamLeaveConfirmDialog";

	public const string DIALOG_TEAM_INVITED = "TeamInvitedDialog";

	public const string DIALOG_TEAM_INVITE = "TeamInviteFriendsDialog";

	public const string DIALOG_TEAM_INFO = "TeamsInfoDialog";

	public const string DIALOG_TEAM_DETAIL = "TeamDetailDialog";

	public const string DIALOG_TEAM_SERVICE = "TeamServiceDialog";

	public const string DIALOG_USER_KICKED = "UserKickedInfoDialog";

	public const string DIALOG_TEAM_HINT = "TeamsHintDialog";

	public const string DIALOG_RATING_STATISTICS = "StatisticsDialog";

	public const string DIALOG_AVATAR_SHOP = "AvatarShopDialog";

	public const string DIALOG_PvP_TOURNAMENT_LOADING = "PvPTournamentLoadingDialog";

	public const string DIALOG_ENERGY_SHOP = "EnergyShopDialog";

	public const string DIALOG_ENERGY_FULL = "EnergyFullDialog";
}
