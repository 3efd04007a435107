// Stand-in for the Google Play Games plugin's client configuration and sign-in types
// (GooglePlayGames.BasicApi), and for the plugin types that its files in the project name
// (ResponseStatus, IEvent, Invitation, TurnBasedMatch, EndpointDetails, saved-game metadata).
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool IsRequestingAuthCode { get; private set; }

        public class Builder
        {
            private readonly PlayGamesClientConfiguration _configuration = new PlayGamesClientConfiguration();

            public Builder RequestEmail()
            {
                return this;
            }

            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                _configuration.IsRequestingAuthCode = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return _configuration;
            }
        }
    }

    public enum SignInInteractivity
    {
        CanPromptAlways,
        CanPromptOnce
    }

    public enum SignInStatus
    {
        Success,
        NetworkError,
        Canceled
    }

    // Success statuses are positive, failures zero or below.
    public enum ResponseStatus
    {
        Success = 1,
        InternalError = -1
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata
    {
    }

    public struct SavedGameMetadataUpdate
    {
    }
}
