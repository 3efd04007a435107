/*
 * The features' settings that ResourceManager hands out: tournaments, the roulette's
 * items and the users' feedback, each loaded once like the rest.
 */

public static partial class ResourceManager
{
    private static TournamentSettings _tournamentSettings;
    private static RouletteItemsCollection _rouletteItemsCollection;
    private static UsersFeedbackSettings _userFeedbackSettings;

    public static TournamentSettings GetTournamentSettings()
    {
        return Get(ref _tournamentSettings, GameConstants.PATH_TO_TOURNAMENT_SETTINGS);
    }

    public static RouletteItemsCollection GetRouletteItemsCollections()
    {
        return Get(ref _rouletteItemsCollection, GameConstants.PATH_TO_ROULETTE_ITEMS_COLLECTION);
    }

    public static UsersFeedbackSettings GetUserFeedbackSettings()
    {
        return Get(ref _userFeedbackSettings, GameConstants.PATH_TO_USER_FEEDBACK_SETTINGS);
    }
}
