/*
 * Declares payload classes for analytics events. Each class is tagged with an event name, and each
 * public field with the parameter name it is reported under. The attribute strings, not the field
 * names, set what is reported: gameName goes out as game_showed, isCutSceneViewed as cut_scene,
 * and bundleVersion as bundle_ver. Several events repeat the same time_to_end, level_id and
 * is_client_depositor parameters.
 */
namespace AnalyticsDto {

  /// <summary>
  /// The three Labrador events share time_to_end, level_id and is_client_depositor. Progress adds a
  /// progress count, and show-up adds an is_auto flag.
  /// </summary>
  [AnalyticsEventName("LabradorProgress")]
  public class LabradorProgressDto {
    [AnalyticsParameterName("time_to_end")]
    public int timeToEnd;
    [AnalyticsParameterName("level_id")]
    public int levelId;
    [AnalyticsParameterName("is_client_depositor")]
    public bool isClientDepositor;
    [AnalyticsParameterName("progress")]
    public int progress;
  }

  [AnalyticsEventName("LabradorStart")]
  public class LabradorStartDto {
    [AnalyticsParameterName("time_to_end")]
    public int timeToEnd;
    [AnalyticsParameterName("level_id")]
    public int levelId;
    [AnalyticsParameterName("is_client_depositor")]
    public bool isClientDepositor;
  }

  [AnalyticsEventName("LabradorShowUp")]
  public class LabradorShowUpDto {
    [AnalyticsParameterName("is_auto")]
    public bool isAuto;
    [AnalyticsParameterName("time_to_end")]
    public int timeToEnd;
    [AnalyticsParameterName("level_id")]
    public int levelId;
    [AnalyticsParameterName("is_client_depositor")]
    public bool isClientDepositor;
  }

  /// <summary>
  /// Every event in this file uses the one-argument attribute constructor, so ignoreDevToDev stays
  /// false for each of them.
  /// </summary>
  [AnalyticsEventName("cross_promo_icon")]
  public class CrossPromoIconDto {
    [AnalyticsParameterName("level_id")]
    public int levelId;
    [AnalyticsParameterName("game_showed")]
    public string gameName;
    [AnalyticsParameterName("opened")]
    public bool isOpened;
  }

  [AnalyticsEventName("more_games_open")]
  public class MoreGamesOpenDto {
    [AnalyticsParameterName("level_id")]
    public int levelId;
    /// <summary>
    /// Unlike the other names, this one holds a {0} composite format placeholder, so it is a
    /// pattern to be filled in rather than a literal name, and it is paired with a string array.
    /// </summary>
    [AnalyticsParameterName("game_showed{0}")]
    public string[] gameNames;
  }

  [AnalyticsEventName("more_games_action")]
  public class MoreGamesActionDto {
    [AnalyticsParameterName("level_id")]
    public int levelId;
    /// <summary>
    /// choose_game carries the single selected entry alongside the same game_showed{0} array
    /// pattern used in MoreGamesOpenDto.
    /// </summary>
    [AnalyticsParameterName("choose_game")]
    public string selectedGame;
    [AnalyticsParameterName("game_showed{0}")]
    public string[] gameNames;
    [AnalyticsParameterName("opened")]
    public bool isOpened;
  }

  [AnalyticsEventName("TournamentEnd")]
  public class TournamentEndDto {
    [AnalyticsParameterName("level_id")]
    public int levelId;
    [AnalyticsParameterName("is_client_depositor")]
    public bool isClientDepositor;
    [AnalyticsParameterName("bundle_ver")]
    public int bundleVersion;
    [AnalyticsParameterName("ranking")]
    public int ranking;
    [AnalyticsParameterName("final_score")]
    public int finalScore;
    [AnalyticsParameterName("group_id")]
    public int groupId;
    [AnalyticsParameterName("tournament_type")]
    public int tournamentType;
    /// <summary>
    /// The tournament id is a string, while group_id and tournament_type are ints.
    /// </summary>
    [AnalyticsParameterName("id_tournament")]
    public string tournamentId;
    [AnalyticsParameterName("team")]
    public string team;
  }

  [AnalyticsEventName("TournamentShowUp")]
  public class TournamentShowUpDto {
    [AnalyticsParameterName("is_auto")]
    public bool isAuto;
    [AnalyticsParameterName("time_to_end")]
    public int timeToEnd;
    [AnalyticsParameterName("level_id")]
    public int levelId;
    [AnalyticsParameterName("is_client_depositor")]
    public bool isClientDepositor;
    [AnalyticsParameterName("bundle_ver")]
    public int bundleVersion;
    [AnalyticsParameterName("cut_scene")]
    public bool isCutSceneViewed;
    [AnalyticsParameterName("tournament_type")]
    public int tournamentType;
    [AnalyticsParameterName("id_tournament")]
    public string tournamentId;
  }

  [AnalyticsEventName("OneReelShow")]
  public class OneReelShowDto {
    [AnalyticsParameterName("time_to_end")]
    public int timeToEnd;
    [AnalyticsParameterName("level_id")]
    public int levelId;
    [AnalyticsParameterName("is_client_depositor")]
    public bool isClientDepositor;
    /// <summary>
    /// The reward is sent as a string, not as a numeric amount.
    /// </summary>
    [AnalyticsParameterName("reward")]
    public string reward;
  }
}
