/*
 * The features' settings that ResourceManager hands out: tournaments, the roulette's
 * items, the journal and the users' feedback, each loaded once like the rest.
 */

public static partial class ResourceManager
{
    private static TournamentSettings _tournamentSettings;
    private static RouletteItemsCollection _rouletteItemsCollection;
    private static JournalSettings _journalSettings;
    private static UsersFeedbackSettings _userFeedbackSettings;

    public static TournamentSettings GetTournamentSettings()
    {
        return Get(ref _tournamentSettings, GameConstants.PATH_TO_TOURNAMENT_SETTINGS);
    }

    public static RouletteItemsCollection GetRouletteItemsCollections()
    {
        return Get(ref _rouletteItemsCollection, GameConstants.PATH_TO_ROULETTE_ITEMS_COLLECTION);
    }

    public static JournalSettings GetJournalSettings()
    {
        return Get(ref _journalSettings, GameConstants.PATH_TO_JOURNAL_SETTINGS);
    }

    public static UsersFeedbackSettings GetUserFeedbackSettings()
    {
        return Get(ref _userFeedbackSettings, GameConstants.PATH_TO_USER_FEEDBACK_SETTINGS);
    }
}
