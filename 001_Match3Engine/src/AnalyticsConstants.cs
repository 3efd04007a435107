/// <summary>
/// Holds the fixed event names, parameter keys, parameter values and format templates used when
/// reporting analytics, plus a few numeric weights and thresholds. Nearly every member is a
/// compile-time const, so its value is copied into each calling assembly at build time, and a
/// change only takes effect where callers are rebuilt. Only three members hold run-time state: a
/// private weight table read by GetStatsMissingColorBlock, and two public arrays. The two methods
/// keep no state. One maps a color-block level to a weight, and the other returns a fixed platform
/// name.
/// </summary>
public static class AnalyticsConstants
{
    #region Common

    /// <summary>
    /// Holds the same text as DTD_VALUE_NONE further down, but it is a separate constant. Editing
    /// one leaves the other unchanged, and values built from either only compare equal while both
    /// still hold "none".
    /// </summary>
    public const string PARAM_NONE = "none";

    #endregion

    #region Appsflyer

    public const string AF_LEVEL_ACHIEVED = "af_level_achieved";
    public const string AF_LEVEL = "af_level";
    public const string AF_PURCHASE = "af_purchase";
    public const string AF_REVENUE = "af_revenue";
    public const string AF_CONTENT_ID = "af_content_id";
    public const string AF_CURRENCY = "af_currency";
    public const string AF_QUANTITY = "af_quantity";
    public const string AF_VALIDATED = "af_validated";
    public const string AF_RECEIPT_ID = "af_receipt_id";
    public const string AF_ORDER_ID = "af_order_id";

    #endregion

    #region Internal

    /// <summary>
    /// These are plain float weights kept as consts, and no code here combines them. The
    /// color-block weight is the only one that varies by level, so it lives in the array below and
    /// is read through GetStatsMissingColorBlock rather than a const.
    /// </summary>
    public const float STATS_NEAR_WIN_MAX_COEF = 3;
    public const float STATS_MISSING_FRUIT_COEF = 0.3f;
    public const float STATS_MISSING_NUT_COEF = 1f;
    public const float STATS_MISSING_PHOTO_COEF = 0.5f;
    public const float STATS_MISSING_GROUND_COINS_COEF = 1f;
    public const float STATS_MISSING_HONEY_COEF = 1f;
    public const float STATS_MISSING_LIZARD_COEF = 1f;
    public const float STATS_MISSING_JAM_COEF = 3f;
    public const float STATS_MISSING_LADYBUG_COEF = 1f;

    /// <summary>
    /// These are composite-format templates, so the {0} must be filled by string.Format or an
    /// equivalent before use. For example, string.Format(MECHANIC_ID_GOAL, 2) gives "goal_2", and
    /// the star template with 2 gives "star_2". Used unformatted, the braces stay in the text.
    /// </summary>
    public const string MECHANIC_ID_GOAL = "goal_{0}";
    public const string MECHANIC_ID_STAR_GOAL = "star_{0}";

    /// <summary>
    /// Weight table indexed by level minus one, so it covers levels 1 to 4, and levels 3 and 4
    /// share the same weight. It is a static field rather than a const because C# const cannot hold
    /// arrays. It is private, so every read goes through the range check in
    /// GetStatsMissingColorBlock.
    /// </summary>
    static float[] _statsMissingColorBlock = new float[] { 1f, 2f, 3f, 3f };

    /// <summary>
    /// Lists six booster types in a fixed order, and the array carries no ids beyond that order.
    /// Reordering or inserting entries shifts the position of every later type. As a public static
    /// field, not a const, its reference and elements can be changed at run time.
    /// </summary>
    public static BoosterType[] boosterAnalyticsIds = new BoosterType[]
    {
        BoosterType.DoubleIcecream,
        BoosterType.MixAndDouble,
        BoosterType.TripleAndDouble,
        BoosterType.IcecreamBox,
        BoosterType.Broom,
        BoosterType.Swap
    };

    /// <summary>
    /// Each element equals its own index, 0 through 5, so reading by position returns the position
    /// itself. Adding or reordering entries breaks that equality.
    /// </summary>
    public static int[] fruitsAnalyticsIds = new int[]
    {
        0,
        1,
        2,
        3,
        4,
        5
    };

    /// <summary>
    /// Turns a color-block level into a zero-based index by subtracting one, then reads the weight
    /// table. Worked: level 1 reads index 0 and returns 1, and levels 3 and 4 both return 3. Level
    /// 0, any negative level, or level 5 fails the range check and returns 0 instead of throwing.
    /// </summary>
    public static float GetStatsMissingColorBlock(int colorBlockLevel)
    {
        // Both bounds are needed. Without the lower one, level 0 would read index -1; without the
        // upper one, level 5 would read index 4. Either would throw IndexOutOfRangeException.
        if (colorBlockLevel > 0 && colorBlockLevel <= _statsMissingColorBlock.Length)
        {
            return _statsMissingColorBlock[colorBlockLevel - 1];
        }
        // Zero is the result for any out-of-range level. No entry in the table is zero, so a zero
        // result always means the level was outside 1 to the table length.
        return 0;
    }

    #endregion

    #region DTD

    /// <summary>
    /// Whole seconds as int, with the multiplication folded at compile time, so each target costs
    /// nothing at run time and can appear in constant expressions.
    /// </summary>
    public const int GS_TRACKING_TARGET_SECONDS_1 = 5 * 60; // 5 minutes
    public const int GS_TRACKING_TARGET_SECONDS_2 = 10 * 60; // 10 minutes    

    public const int SESSION_BREAK_TIME = 900;    

    public const int DTD_GOALS_MAX_COUNT = 3;
    public const int DTD_GOAL_YOGURT_ID = 16;

    public const int DTD_CHEST_MAX_REWARDS = 6;

    /// <summary>
    /// The match3 branch label has the same text as DTD_CATEGORY_MATCH3 and SOURCE_TYPE_ID_MATCH3,
    /// but the three are separate constants that can drift apart if one is edited.
    /// </summary>
    public const string DTD_TUTOR_BRANCH_MATCH3 = "match3";
    public const string DTD_TUTOR_BRANCH_DEV_TO_DEV = "devtodev";

    /// <summary>
    /// Event names mix snake_case and PascalCase. String keys compare case-sensitively under
    /// ordinal comparison, so the exact text, not the constant name, is what identifies an event to
    /// anything that compares it.
    /// </summary>
    public const string DTD_EVENT_LEVEL_ATTEMPTS = "level_attempts2";
    public const string DTD_EVENT_LEVEL_SETUP = "level_setup";
    public const string DTD_EVENT_DAY_FINISHED = "DayFinished";
    public const string DTD_EVENT_TUTORIAL_SEQUENCE = "tutor_seq";
    public const string DTD_EVENT_PUSH_RECEIVED = "PushReceived";
    public const string DTD_EVENT_PUSHES_ENABLED = "PushesEnabled";
    public const string DTD_EVENT_RATE_US = "rate_app";
    public const string DTD_EVENT_MEMORY_WARNING_RECEIVED = "MemoryWarningReceived";
    public const string DTD_EVENT_LEVEL_FEEDBACK = "LevelFeedback";
    public const string DTD_EVENT_TOURNAMENT_SCREEN = "tournament_screen";
    public const string DTD_EVENT_TOURNAMENT_TUTOR_SEQUENCE = "tournament_tutor_seq";
    public const string DTD_EVENT_CONNECT_TO_FACEBOOK = "fb_connect";
    public const string DTD_EVENT_DISCONNECT_FROM_FACEBOOK = "fb_disconnect";
    public const string DTD_EVENT_AD = "ad";    
    public const string DTD_EVENT_SHOP = "shop";
    public const string DTD_EVENT_FRIENDIES = "friendies";
    public const string DTD_EVENT_INVITATION_FFIENDIES = "InvitationFriends";
    public const string DTD_EVENT_INVITATION_ACTION = "InvitationAction";

    public const string DTD_EVENT_SHARE = "share";
    public const string DTD_EVENT_INVITE = "invite";
    public const string DTD_EVENT_UNSYNC = "unsync";
    public const string DTD_EVENT_ASK_LIVES = "ask_lives";
    public const string DTD_EVENT_SEND_LIVES = "send_lives";
    public const string DTD_EVENT_QUEST = "quest";
    public const string DTD_EVENT_PUSH_POPUP = "push_popup";
    public const string DTD_EVENT_CHEST = "chests";
    public const string DTD_EVENT_PUSN_NOTIFICATION = "push_notification";
    public const string DTD_EVENT_TRY_AGAIN_BUNDLES_LOADING = "try_again_bundles_loading";
    public const string DTD_EVENT_START_BUNDLES_LOADING = "start_bundles_loading";
    public const string DTD_EVENT_MAKE_USER_ACTIVE = "make_user_active";
    public const string DTD_EVENT_CUSTOMIZE_LOCATION = "customize_location";

    /// <summary>
    /// Parameter keys come in capitalized and lowercase forms with separate constants. For example,
    /// DTD_PARAM_AMOUNT is "Amount" while DTD_PARAM_AMOUNT_LOWERCASE is "amount". Ordinal
    /// comparison treats these as different keys, so one cannot stand in for the other.
    /// </summary>
    public const string DTD_PARAM_AMOUNT = "Amount";
    public const string DTD_PARAM_QUEST_ID = "QuestID";
    public const string DTD_PARAM_LEVEL = "Level";
    public const string DTD_PARAM_LOCATION_ID = "Location";
    public const string DTD_PARAM_DAY = "Day";    
    /// <summary>
    /// Holds the same text as DTD_PARAM_ITEM_ID_LOWERCASE. Likewise, DTD_PARAM_STEP_ID_LOWERCASE
    /// equals DTD_PARAM_TUTORIAL_STEP_ID, and DTD_PARAM_SUCCESS equals DTD_PARAM_SHARE_RESULT. Each
    /// pair therefore yields a single key, and editing one member of a pair splits them.
    /// </summary>
    public const string DTD_PARAM_ITEM_ID = "item_id";
    public const string DTD_PARAM_SOURCE_ID = "source_id";     
    public const string DTD_PARAM_SUCCESS = "Success";
    public const string DTD_PARAM_ERROR = "Error";
    public const string DTD_PARAM_STARS = "Stars";
    public const string DTD_PARAM_SESSION_TIME = "SessionTime";

    public const string DTD_PARAM_SCENE_NAME = "SceneName";
    public const string DTD_PARAM_ENABLED = "Enabled";    
    public const string DTD_PARAM_TUTOR_BRANCH = "branch";
    public const string DTD_PARAM_STEP_ID_LOWERCASE = "tutorial_step_id";
    public const string DTD_PARAM_TASK_ID = "task_id";
    public const string DTD_PARAM_TASK_TYPE = "task_type";
    public const string DTD_PARAM_TASK_ACTION_ID = "task_action_id";    
    public const string DTD_PARAM_CURRENCY_PASSED = "cur_pass";
    /// <summary>
    /// Produces numbered keys: string.Format with 1 gives "cur_spent1", and with 2 gives
    /// "cur_spent2".
    /// </summary>
    public const string DTD_PARAM_CURRENCY_SPENT_FORMAT = "cur_spent{0}";
    public const string DTD_PARAM_LOCATION_UNLOCKED = "location_unlocked";
    public const string DTD_PARAM_CHEST_ID = "chest_id";
    public const string DTD_PARAM_SECTOR = "sector";
    /// <summary>
    /// The two reward templates take the same {0}. Formatting both with 2 gives the matching pair
    /// "reward_id2" and "reward_id2_amount".
    /// </summary>
    public const string DTD_PARAM_REWARD_ID_FORMAT = "reward_id{0}";
    public const string DTD_PARAM_REWARD_ID_AMOUNT_FORMAT = "reward_id{0}_amount";
    public const string DTD_PARAM_CLICK = "click";
    public const string DTD_PARAM_LOGIN = "login";
    public const string DTD_PARAM_PUSH_TYPE = "push_type";
    public const string DTD_PARAM_TOKEN = "token";

    /// <summary>
    /// These booster strings equal the names of the BoosterType members listed in
    /// boosterAnalyticsIds, e.g. "Broom" for BoosterType.Broom. So the enum's ToString yields the
    /// same text, but only while the member names stay as shown.
    /// </summary>
    public const string DTD_PARAM_BOOSTER_MIX_AND_DOUBLE = "MixAndDouble";
    public const string DTD_PARAM_BOOSTER_DOUBLE_ICECREAM = "DoubleIcecream";
    public const string DTD_PARAM_BOOSTER_TRIPLE_AND_DOUBLE = "TripleAndDouble";
    public const string DTD_PARAM_BOOSTER_ICECREAM_BOX = "IcecreamBox";
    public const string DTD_PARAM_BOOSTER_BROOM = "Broom";
    public const string DTD_PARAM_BOOSTER_SWAP = "Swap";

    public const string DTD_PARAM_SHARE_TYPE = "Type";
    public const string DTD_PARAM_SHARE_ITEM = "Item";
    public const string DTD_PARAM_SHARE_RESULT = "Success";
    public const string DTD_PARAM_MAJOR_BUNDLE_VERSION = "bundle_ver";
    public const string DTD_PARAM_TYPE_LOWERCASE = "type";
    public const string DTD_PARAM_LEVEL_ID_LOWERCASE = "level_id";
    public const string DTD_PARAM_FRIENDS_AMOUNT_LOWERCASE = "friends";
    public const string DTD_PARAM_ITEM_ID_LOWERCASE = "item_id";
    public const string DTD_PARAM_SPENT = "spent";
    public const string DTD_PARAM_CURRENCY_TYPE = "curr_type";
    public const string DTD_PARAM_CATEGORY_LOWERCASE = "category";
    public const string DTD_PARAM_ACTION_ID = "action_id";
    public const string DTD_PARAM_AMOUNT_LOWERCASE = "amount";
    public const string DTD_PARAM_STARS_LOWERCASE = "stars";
    public const string DTD_PARAM_SELECTED = "selected";
    public const string DTD_PARAM_LIVES = "lives";
    public const string DTD_PARAM_COINS_SPENT_CONVERTED = "gold_value";
    public const string DTD_PARAM_GROSS_LOWERCASE = "gross";
    /// <summary>
    /// Carries a {0} placeholder even though its name lacks the FORMAT suffix used on other
    /// templates, so it needs formatting like them. With 1 it gives "cur_bal1".
    /// </summary>
    public const string DTD_PARAM_CURRENCY = "cur_bal{0}";
    public const string DTD_PARAM_ACCEPT = "accept";
    public const string DTD_PARAM_IS_DEPOSITOR = "is_depositor";
    public const string DTD_PARAM_STORE_PROCEED = "store_proceed";
    public const string DTD_PARAM_AUTO_SYNC = "auto_sync";
    public const string DTD_PARAM_LEVEL_NEW = "level_new";
    public const string DTD_PARAM_LEVEL_LAST = "level_last";
    /// <summary>
    /// The new and last templates take the same {0}. Formatting each with the same currency number
    /// gives a pair of keys for one currency.
    /// </summary>
    public const string DTD_PARAM_CURRENCY_NEW = "currency{0}_new";
    public const string DTD_PARAM_CURRENCY_LAST = "cyrrency{0}_last";
    public const string DTD_PARAM_UNSYNC_COINS = "unsync_coins";
    public const string DTD_PARAM_UNSYNC_LEVEL = "unsync_level_main";
    public const string DTD_PARAM_SOURCE_TYPE_ID_LOWERCASE = "source_type_id";
    public const string DTD_PARAM_SPENT_SOURCE = "spent_source";
    public const string DTD_PARAM_SPENT_SOURCE_ID = "spent_source_id";
    public const string DTD_PARAM_CUSTOM_TYPE = "custom_type";
    public const string DTD_PARAM_SELECTED_ITEM_ID = "selected_item_id";
    public const string DTD_PARAM_PRE_CURRENCY = "pre_curr{0}";
    public const string DTD_PARAM_TOURNAMENT_TOTAL_SCORE = "total_score";
    public const string DTD_PARAM_TOURNAMENT_SCREEN_START_1 = "tour_start_1";
    public const string DTD_PARAM_TOURNAMENT_SCREEN_START_2 = "tour_start_2";
    public const string DTD_PARAM_TOURNAMENT_SCREEN_REWARD = "tour_reward";
    public const string DTD_PARAM_TOURNAMENT_SCREEN_FINISH = "tour_fin";
    public const string DTD_PARAM_TOURNAMENT_CLICK_ON_LEADERBOARD = "tour_leaderb";
    public const string DTD_PARAM_TOURNAMENT_CLICK_ON_HINT = "hint";
    public const string DTD_PARAM_ACHIEVEMENTS_ID = "ach_id";
    public const string DTD_PARAM_ACHIEVEMENTS_CURENT_LEVEL = "ach_level";
    public const string DTD_PARAM_TUTORIAL_STEP_ID = "tutorial_step_id";
    public const string DTD_PARAM_TRIGGERED_BY = "trig_by";
    public const string DTD_PARAM_TARGET = "target";
    public const string DTD_PARAM_END = "end";
    public const string DTD_PARAM_REWARD_TYPE = "reward_type";
    public const string DTD_PARAM_REWARD = "reward";
    public const string DTD_PARAM_LIVES_BALANCE = "lives_balance";
    public const string DTD_PARAM_COINS_BALANCE_LOWERCASE = "coins_balance";
    public const string DTD_PARAM_SCREEN_SOURCE = "screen_source";
    public const string DTD_PARAM_SCREEN_ID = "screen_id";    
    public const string DTD_PARAM_AD_PROVIDER_TYPE = "ad_type";
    public const string DTD_PARAM_BUILD_VERSION = "build_version";
    public const string DTD_PARAM_ENVIRONMENT = "environment";
    public const string DTD_PARAM_DURATION_LOWERCASE = "duration";
    public const string DTD_PARAM_START_TIME = "start_time";
    public const string DTD_PARAM_END_TIME = "end_time";
    public const string DTD_PARAM_SYSTEM_LANGUAGE = "system_language";
    public const string DTD_PARAM_BUNDLE_NAME = "bundle_name";
    public const string DTD_PARAM_BUNDLE_LOAD_TYPE = "bundle_type";
    public const string DTD_PARAM_USER_ID_INVITATION_SENDER = "UserIdInvitationSender";
    public const string DTD_PARAM_REFERAL_ID = "ReferalId";
    public const string DTD_PARAM_INVITATION_SEND_BY = "InvitationSendBy";
    public const string DTD_PARAM_ACTION_ID_CAMELCASE = "ActionId";

    /// <summary>
    /// Single-letter tournament codes. As string consts they can serve directly as case labels in a
    /// switch statement.
    /// </summary>
    public const string DTD_TOURNAMENT_TYPE_DAY = "d";
    public const string DTD_TOURNAMENT_TYPE_WEEK = "w";
    public const string DTD_TOURNAMENT_TYPE_MONTH = "m";

    public const string DTD_CURRENCY_NAME_COINS = "Coins";
    public const string DTD_CURRENCY_NAME_COINS_LOWERCASE = "coins";
    public const string DTD_CURRENCY_NAME_KEYS_LOWERCASE = "keys";

    /// <summary>
    /// Purchase types use PascalCase while purchase items use snake_case. For example,
    /// "RefillOfLives" and "refill_of_lives" are different strings under ordinal comparison.
    /// </summary>
    public const string DTD_PURCHASE_TYPE_REFILL_OF_LIVES = "RefillOfLives";
    public const string DTD_PURCHASE_TYPE_CONINUE_PLAYING = "ContinuePlaying";
    public const string DTD_PURCHASE_TYPE_BOOSTS = "Boosts";
    public const string DTD_PURCHASE_ITEM_REFILL_OF_LIVES = "refill_of_lives";
    /// <summary>
    /// Formatted with one argument: string.Format with 5 gives "turns_refill_5".
    /// </summary>
    public const string DTD_PURCHASE_ITEM_TURNS_REFILL = "turns_refill_{0}";
    public const string DTD_PURCHASE_ITEM_RETURN_LIZARD = "return_lizard";
    public const string DTD_PURCHASE_ITEM_SKIP_QUEST = "skip_quest_{0}";

    /// <summary>
    /// Reward-source templates take one argument, so level 12 gives "level_12". Entries without {0}
    /// are complete values and need no formatting.
    /// </summary>
    public const string DTD_REWARD_SOURCE_LEVEL = "level_{0}";
    public const string DTD_REWARD_SOURCE_FOLLOW_US = "follow_us";
    public const string DTD_REWARD_SOURCE_MAIL = "mail_reward_{0}";
    public const string DTD_REWARD_SOURCE_FOR_GAME_UPDATE = "reward_for_update";
    public const string DTD_REWARD_SOURCE_FB = "fb_reward";
    public const string DTD_REWARD_SORCE_DAILY_BONUS = "daily_bonus_{0}";    
    public const string DTD_REWARD_SORCE_DAILY_BONUS_EXTRA = "daily_bonus_extra{0}";    
    public const string DTD_REWARD_SOURCE_JOURNAL_PROGRESS = "journal_progress";
    public const string DTD_REWARD_SOURCE_INVITATION = "invitation";    
    /// <summary>
    /// Holds the same text as DTD_VALUE_REWARD_ID_ROULETTE. A roulette source and a roulette reward
    /// id built with the same argument are therefore identical strings.
    /// </summary>
    public const string DTD_REWARD_SOURCE_ROULETTE = "roulette_{0}";
    public const string DTD_REWARD_SOURCE_PLANTATION = "plant_{0}";
    public const string DTD_REWARD_SOURCE_PET = "pet_{0}";
    public const string DTD_REWARD_SOURCE_TOURNAMENT = "tournament_{0}";
    public const string DTD_REWARD_SOURCE_ACHIEVEMENTS = "achievement_{0}";
    public const string DTD_REWARD_SOURCE_FRIENDIES = "friendies_{0}";
    public const string DTD_REWARD_SOURCE_FUE_BROOM = "fue_broom";
    public const string DTD_REWARD_SOURCE_FUE_SWAP = "fue_swap";
    public const string DTD_REWARD_SOURCE_REFILL_ENERGY = "refill_energy";
    public const string DTD_REWARD_SOURCE_INFINITY_ENERGY = "infinity_energy";
    public const string DTD_REWARD_SOURCE_CREATE_TEAM = "create_team";

    public const string DTD_INVITE_TYPE_MAIN_SCENE = "main_scene";
    public const string DTD_INVITE_TYPE_REMINDER_BETWEEN_LEVELS = "reminder_between_levels";
    public const string DTD_INVITE_TYPE_REWARD = "reward";
    public const string DTD_INVITE_TYPE_REMINDER_LIVES_POPUP = "reminder_lives_popup";

    /// <summary>
    /// Category values mix cases too. DTD_CATEGORY_QUESTS and DTD_CATEGORY_QUEST differ by one
    /// letter and are distinct values.
    /// </summary>
    public const string DTD_CATEGORY_LEVEL_COMPLETED = "LevelCompleted";
    public const string DTD_CATEGORY_DAILY_BONUS = "DailyBonus";
    public const string DTD_CATEGORY_PLANT = "Plant";
    public const string DTD_CATEGORY_BUILDING = "building";
    public const string DTD_CATEGORY_MATCH3 = "match3";        
    public const string DTD_CATEGORY_BOOSTERS = "boosters";
    public const string DTD_CATEGORY_SHOP = "shop";    
    public const string DTD_CATEGORY_LOCATION = "location";
    public const string DTD_CATEGORY_QUESTS = "quests";
    public const string DTD_CATEGORY_QUEST = "quest";
    public const string DTD_CATEGORY_ADVERTISING = "ads";    
    public const string DTD_CATEGORY_ACHIEVEMENT = "achievement";    
    public const string DTD_CATEGORY_IAP = "iap";    
    public const string DTD_CATEGORY_CHALLENGE = "challenge";
    public const string DTD_CATEGORY_PUSH = "push";
    public const string DTD_CATEGORY_SPECIAL_EVENTS = "events";
    public const string DTD_CATEGORY_BUY = "buy";
    public const string DTD_CATEGORY_TRIGGER_OFFERS = "trigger_offers";
    public const string DTD_CATEGORY_OUT_OF_MOVES_OFFERS = "out_of_moves_offers";
    public const string DTD_CATEGORY_MULTI_OFFERS = "multi_offers";
    public const string DTD_CATEGORY_ENERGY = "energy";
    public const string DTD_CATEGORY_TEAMS = "teams";

    /// <summary>
    /// Holds the same text as DTD_VALUE_CATEGORY_PETS, as a separate constant.
    /// </summary>
    public const string DTD_SUB_CATEGORY = "animal";

    public const string DTD_VALUE_NONE = "none";
    public const string DTD_VALUE_LEVEL_TYPE_MAIN = "Main";
    public const string DTD_VALUE_LEVEL_TYPE_CHALLENGE = "Challenge";
    public const string DTD_VALUE_RATE_APP_FROM_POPUP = "level_finished";
    public const string DTD_VALUE_RATE_APP_FROM_SETTINGS = "settings";
    public const string DTD_VALUE_TRIGGERED_BY_USER = "user";
    public const string DTD_VALUE_TRIGGERED_BY_GAME = "game";
    public const string DTD_VALUE_SHARE_TYPE_FACEBOOK = "fb";
    public const string DTD_VALUE_LOCATION_ACTION_UNLOCKED = "unlocked";
    public const string DTD_VALUE_LOCATION_ACTION_RESTORED = "restored";
    public const string DTD_VALUE_AD_TARGET_COINS = "coins";    
    public const string DTD_VALUE_AD_TARGET_LIVES = "lives";

    public const string DTD_VALUE_CATEGORY_PETS = "animal";
    public const string DTD_VALUE_CATEGORY_SKINS = "skin";
    public const string DTD_VALUE_CATEGORY_BUILDINGS = "decor";
    public const string DTD_VALUE_CATEGORY_PLANTS = "plant";
    public const string DTD_VALUE_CATEGORY_DEFAULT = "default";
    public const string DTD_VALUE_ACTION_RECEIVED = "received";
    public const string DTD_VALUE_ACTION_SPENT = "spent";

    /// <summary>
    /// Screen-source templates take one argument; for example, location 3 gives "location_3".
    /// </summary>
    public const string DTD_VALUE_SCREEN_SOURCE_LEVEL_COMPLETED = "match3_pass_{0}";
    public const string DTD_VALUE_SCREEN_SOURCE_LOCATION_COMPLETED = "location_{0}";
    public const string DTD_VALUE_SCREEN_SOURCE_PET_UNLOCKED = "animal_{0}";
    public const string DTD_VALUE_SCREEN_SOURCE_PLANT_UNLOCKED = "plant_{0}";

    public const string DTD_VALUE_UNSYNC_HIGHER = "higher";
    public const string DTD_VALUE_UNSYNC_LOWER = "lower";
    public const string DTD_VALUE_UNSYNC_EQUAL = "equal";

    public const string DTD_VALUE_DYNAMIC_MECHANICS_YOGURT = "yogurt";

    public const string DTD_VALUE_QUEST_TYPE_MAINSTORY = "main_quest";
    public const string DTD_VALUE_QUEST_TYPE_SIDE = "side_quest";
    public const string DTD_VALUE_QUEST_TYPE_FRIENDIES = "friendies";
    public const string DTD_VALUE_QUEST_ACTION_COMPLETED = "passed";
    
    public const string DTD_VALUE_SOURCE_ID_BANK = "bank";

    public const string DTD_VALUE_SOURCE_ID_TOURNAMENT = "tournament";

    public const string DTD_VALUE_ROULETTE_ID_FORMAT = "roueltte_{0}";

    /// <summary>
    /// DTD_VALUE_PUSH_TYPE_LOCAL and DTD_VALUE_SYNC_TYPE_LOCAL share the text "local", so the value
    /// alone does not show which of the two was meant.
    /// </summary>
    public const string DTD_VALUE_PUSH_TYPE_LOCAL = "local";
    public const string DTD_VALUE_PUSH_TYPE_REMOTE = "remote";

    public const string DTD_VALUE_SYNC_TYPE_LOCAL = "local";
    public const string DTD_VALUE_SYNC_TYPE_SERVER = "server";

    public const string DTD_VALUE_AUTO_SYNC_TYPE_AUTO = "auto";
    public const string DTD_VALUE_AUTO_SYNC_TYPE_POPUP = "popup";
    /// <summary>
    /// These step numbers are int, not string, so they must be converted wherever a string
    /// parameter value is expected.
    /// </summary>
    public const int DTD_VALUE_TOURNAMENT_TUTORIAL_SEQUENCE__STEP_2 = 2;
    public const int DTD_VALUE_TOURNAMENT_TUTORIAL_SEQUENCE__STEP_7 = 7;
    public const int DTD_VALUE_TOURNAMENT_TUTORIAL_SEQUENCE__STEP_8 = 8;
    public const int DTD_VALUE_TUTORIAL_SEQUENCE_STEP_NEW_USER = 1;
    
    public const string DTD_VALUE_REWARD_ID_COINS = "coins";
    public const string DTD_VALUE_REWARD_ID_KEYS = "keys";
    public const string DTD_VALUE_REWARD_ID_ANIMAL = "animal_{0}";
    public const string DTD_VALUE_REWARD_ID_BOOSTER = "booster_{0}";    
    public const string DTD_VALUE_REWARD_ID_BUILDING = "building_{0}";    
    /// <summary>
    /// Two-placeholder templates need both arguments: string.Format with "a" and 3 gives
    /// "customization_a_3". Supplying only one argument throws FormatException.
    /// </summary>
    public const string DTD_VALUE_REWARD_ID_CUSTOMIZATION = "customization_{0}_{1}";    
    public const string DTD_VALUE_REWARD_ID_DRESS = "skin_{0}";    
    public const string DTD_VALUE_REWARD_ID_FRIENDIES = "friendies";
    public const string DTD_VALUE_REWARD_ID_GAME_RESOURCE = "game_resource_{0}";
    public const string DTD_VALUE_REWARD_ID_INFINITE_LIVES = "infinite_lives";
    public const string DTD_VALUE_REWARD_ID_LIVES_REFILL = "lives_refill";
    public const string DTD_VALUE_REWARD_ID_LIFE = "life";
    public const string DTD_VALUE_REWARD_ID_PET_SKIN = "pet_skin_{0}_{1}";
    public const string DTD_VALUE_REWARD_ID_QUEST = "quest_{0}";
    public const string DTD_VALUE_REWARD_ID_ROULETTE = "roulette_{0}";
    public const string DTD_VALUE_REWARD_ID_BUILDING_PROGRESS = "building_progress_{0}_{1}";
    public const string DTD_VALUE_REWARD_ID_SHOP = "shop_{0}";
    public const string DTD_VALUE_REWARD_ID_JACKPOT = "jackpot";
    public const string DTD_VALUE_REWARD_ID_CHEST_KEY = "chest_key";

    public const string DTD_VALUE_CUSTOMIZATION_TYPE_BUILDINGS = "buildings";
    public const string DTD_VALUE_CUSTOMIZATION_TYPE_ANIMALS = "animals";
    public const string DTD_VALUE_CUSTOMIZATION_TYPE_SKINS = "skins";
    public const string DTD_VALUE_ENVIRONMENT_DEVELOPMENT = "dev";
    public const string DTD_VALUE_ENVIRONMENT_PRODUCTION = "production";

    /// <summary>
    /// These are plain text, not references to methods. Renaming a method with the same name
    /// elsewhere does not update them.
    /// </summary>
    public const string AB_TESTING_METHOD_INIT = "Init";
    public const string AB_TESTING_METHOD_ON_LEVEL_END = "OnLevelEnd";
    public const string AB_TESTING_METHOD_ON_PAYMENT = "OnPayment ";

    /// <summary>
    /// In this group, "quest" equals SOURCE_ID_QUEST and DTD_CATEGORY_QUEST, and "main_scene"
    /// equals DTD_INVITE_TYPE_MAIN_SCENE. They are kept as separate constants.
    /// </summary>
    public const string SOURCE_TYPE_ID_MATCH3 = "match3";
    public const string SOURCE_TYPE_ID_DEFAULT = "default";
    public const string SOURCE_TYPE_ID_JOURNAL = "journal";
    public const string SOURCE_TYPE_ID_MAIN_SCENE = "main_scene";
    public const string SOURCE_TYPE_ID_QUEST = "quest";
    public const string SOURCE_TYPE_ID_FRIENDS = "friends";    
    public const string SOURCE_TYPE_ID_MAIN_LEVEL = "main_level";
    public const string SOURCE_TYPE_ID_CHALLENGE = "challenge";
    public const string SOURCE_TYPE_ID_FUE_LEVEL = "fue";
    public const string SOURCE_TYPE_ID_ENDLESS_LEVEL = "infinite";

    /// <summary>
    /// Source ids used as values. SOURCE_ID_BANK and DTD_VALUE_SOURCE_ID_BANK both hold "bank", and
    /// SOURCE_ID_INFINITY_ENERGY equals DTD_REWARD_SOURCE_INFINITY_ENERGY.
    /// </summary>
    public const string SOURCE_ID_BOOSTER_PRE_LEVEL = "booster_prelevel";
    public const string SOURCE_ID_BOOSTER_ON_LEVEL = "booster_onlevel";    
    public const string SOURCE_ID_CUSTOMIZATION = "customization";
    public const string SOURCE_ID_COINS_BUTTON = "coins_button";
    public const string SOURCE_ID_SECRET_CHEST = "secret_chest";    
    public const string SOURCE_ID_MORE_LIVES = "more_lives";
    public const string SOURCE_ID_OUT_OF_MOVES = "out_of_moves";
    public const string SOURCE_ID_BALOONS_FLY_AWAY = "ballons_fly_away";
    public const string SOURCE_ID_QUEST = "quest";
    public const string SOURCE_ID_SEQUENCE_OUT_OF_MOVES = "seq_out_of_moves";
    public const string SOURCE_ID_SHOP = "shop";
    public const string SOURCE_ID_SPECIAL_OFFER_AUTO = "special_offer_auto";
    public const string SOURCE_ID_SPECIAL_OFFER = "special_offer";
    public const string SOURCE_ID_SELF = "self";
    public const string SOURCE_ID_COLLECTIONS = "collections";
    public const string SOURCE_ID_REWARD = "reward";
    public const string SOURCE_ID_PIGGY_BANKY = "piggy_bank";
    public const string SOURCE_ID_CALENDAR = "calendar";
    public const string SOURCE_ID_INFINITY_ENERGY = "infinity_energy";
    public const string SOURCE_ID_ENERGY_REFILL = "energy_refill";
    public const string SOURCE_ID_OFFER = "offer";
    public const string SOURCE_ID_BANK = "bank";

    #endregion

    #region AppMetrica

    /// <summary>
    /// Returns the same literal on every build and device. There is no run-time check or
    /// preprocessor symbol, so the value does not follow the platform the game actually runs on.
    /// </summary>
    public static string GetPlatformType()
    {
        return "android";
    }

    #endregion
}
