/*
 * The features' settings that ResourceManager hands out: tournaments, social sharing, the roulette's
 * items, the users' feedback and the invite links' texts, each loaded once like the rest.
 */
using Assets.Scripts.Settings;

public static partial class ResourceManager
{
    private static TournamentSettings _tournamentSettings;
    private static SocialSettings _socialSettings;
    private static RouletteItemsCollection _rouletteItemsCollection;
    private static UsersFeedbackSettings _userFeedbackSettings;
    private static InviteLinkLocalizationController _inviteLinkLocalizationController;

    public static TournamentSettings GetTournamentSettings()
    {
        return Get(ref _tournamentSettings, GameConstants.PATH_TO_TOURNAMENT_SETTINGS);
    }

    public static SocialSettings GetSocialSettings()
    {
        return Get(ref _socialSettings, nameof(SocialSettings));
    }

    public static RouletteItemsCollection GetRouletteItemsCollections()
    {
        return Get(ref _rouletteItemsCollection, GameConstants.PATH_TO_ROULETTE_ITEMS_COLLECTION);
    }

    public static UsersFeedbackSettings GetUserFeedbackSettings()
    {
        return Get(ref _userFeedbackSettings, GameConstants.PATH_TO_USER_FEEDBACK_SETTINGS);
    }

    public static InviteLinkLocalizationController GetInviteLinkLocalizationController()
    {
        return Get(ref _inviteLinkLocalizationController, nameof(InviteLinkLocalizationController));
    }
}
