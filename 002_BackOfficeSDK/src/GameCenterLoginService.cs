/*
 * Gathers Game Center identity signatures for the local player and returns them as a promise of
 * GameCenterCredentialsResponse. GameCenterCredentialsRequest first authenticates Social.localUser
 * if needed. It then asks for a team-player signature and, only after that succeeds, a second
 * signature through the deprecated method. Each signature comes from a GameCenterIdentityRequest,
 * which subscribes to events on a GameCenterIdentityReceiver placed on the shared
 * DorberoIdUnityComponent object and passes that object's name to GCIdentity. It unsubscribes once
 * resolved. The receiver's public methods forward the result strings to whichever requests are
 * subscribed.
 */
using GCIdentityPlugin;
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace BackOfficeSDK
{
    internal class GameCenterIdentityRequest : Promise<GameCenterIdentityResponse>
    {
        public GameCenterIdentityRequest(bool useDeprecatedMethod)
        {
            // Reuses the receiver if one exists, so every identity request shares a single
            // component.
            var receiver = DorberoIdUnityComponent.Instance.GetComponent<GameCenterIdentityReceiver>();

            if (receiver == null)
            {
                receiver = DorberoIdUnityComponent.Instance.gameObject.AddComponent<GameCenterIdentityReceiver>();
            }

            // Handlers are attached before generation starts.
            receiver.IdentitySuccess += OnIdentitySuccess;
            receiver.IdentityError += OnIdentityError;

            if (useDeprecatedMethod)
            {
                GCIdentity.GenerateIdentityDeprecated(receiver.name);
            }
            else
            {
                GCIdentity.GenerateIdentity(receiver.name);
            }

            // Detaching on completion stops a later identity result on the shared receiver from
            // reaching this resolved request.
            Done(() =>
            {
                receiver.IdentitySuccess -= OnIdentitySuccess;
                receiver.IdentityError -= OnIdentityError;
            });
        }

        void OnIdentitySuccess(string identityString)
        {
            var signature = CreateSignatureByIdentityString(identityString);
            Resolve(GameCenterIdentityResponse.CreateSuccessfulResponse(signature));
        }

        void OnIdentityError(string errorString)
        {
            LogError(errorString);

            // GCIdentityError parses the raw string, and its network check picks which error
            // response is used.
            var error = new GCIdentityError(errorString);

            if (error.IsNetworkError())
            {
                Resolve(GameCenterIdentityResponse.CreateNetworkErrorResponse(error.description));
            }
            else
            {
                Resolve(GameCenterIdentityResponse.CreateErrorResponse(error.description));
            }
        }

        GameCenterSignature CreateSignatureByIdentityString(string identityString)
        {
            LogSuccess(identityString);

            var identity = new GCIdentity(identityString);

            return new GameCenterSignature
            {
                playerId = identity.playerId,
                publicKey = identity.publicKey,
                signature = identity.signature,
                salt = identity.salt,
                timestamp = identity.timestamp
            };
        }

        void LogSuccess(string identityString)
        {
            if (DorberoIdDebug.IsEnabled())
            {
                var log = string.Format("GCIdentity data = {0}", identityString);
                DorberoIdDebug.LogDebug(log);
            }
        }

        void LogError(string errorString)
        {
            if (DorberoIdDebug.IsEnabled())
            {
                var log = string.Format("GCIdentity error = {0}", errorString);
                DorberoIdDebug.LogError(log);
            }
        }
    }

    internal class GameCenterCredentialsRequest : Promise<GameCenterCredentialsResponse>
    {
        public GameCenterCredentialsRequest()
        {
            // An already authenticated user skips the authentication prompt.
            if (Social.localUser.authenticated)
            {
                RequestSignatures();
            }
            else
            {
                Social.localUser.Authenticate(OnSocialAuthenticated);
            }
        }

        void OnSocialAuthenticated(bool success, string error)
        {
            if (success)
            {
                RequestSignatures();
            }
            else
            {
                // An authentication failure is always reported as a non-network error.
                Resolve(GameCenterCredentialsResponse.CreateErrorResponse(error));
            }
        }

        private void RequestSignatures()
        {
            var teamPlayerIdentityRequest = new GameCenterIdentityRequest(useDeprecatedMethod: false);
            teamPlayerIdentityRequest.Done(OnTeamPlayerIdentityRequestDone);
        }

        void OnTeamPlayerIdentityRequestDone(GameCenterIdentityResponse teamPlayerIdentityResult)
        {
            // Only the team-player signature decides success. The deprecated request's result is
            // accepted whatever it is; on failure its signature is null, and pid is then left out
            // of the JSON.
            if (teamPlayerIdentityResult.signature != null)
            {
                var playerIdentityRequest = new GameCenterIdentityRequest(useDeprecatedMethod: true);
                playerIdentityRequest.Done(playerIdentityResult =>
                {
                    var credentials = new GameCenterCredentials();
                    // The display name is read when the second request finishes, not when login
                    // started.
                    credentials.displayName = Social.localUser.userName;
                    credentials.teamPlayerSignature = teamPlayerIdentityResult.signature;
                    credentials.playerSignatureDeprecated = playerIdentityResult.signature;

                    Resolve(GameCenterCredentialsResponse.CreateSuccessfulResponse(credentials));
                });
            }
            else if (teamPlayerIdentityResult.isNetworkError)
            {
                Resolve(GameCenterCredentialsResponse.CreateNetworkErrorResponse(teamPlayerIdentityResult.error));
            }
            else
            {
                Resolve(GameCenterCredentialsResponse.CreateErrorResponse(teamPlayerIdentityResult.error));
            }
        }
    }

    public class GameCenterIdentityReceiver : MonoBehaviour
    {
        public static GameCenterIdentityReceiver instance;

        public event Action<string> IdentitySuccess;
        public event Action<string> IdentityError;

        public void OnIdentitySuccess(string identityString)
        {
            // The null check keeps a call with no subscribers from throwing.
            if (IdentitySuccess != null)
            {
                IdentitySuccess(identityString);
            }
        }

        public void OnIdentityError(string error)
        {
            if (IdentityError != null)
            {
                IdentityError(error);
            }
        }
    }

    internal class GameCenterLoginService : IGameCenterLoginService
    {
        public GameCenterLoginService() { }

        /// <summary>
        /// Logging is attached to the same request object that the caller receives.
        /// </summary>
        public IPromise<GameCenterCredentialsResponse> Login()
        {
            var request = new GameCenterCredentialsRequest();
            request.Done(LogRequest);
            return request;
        }

        void LogRequest(GameCenterCredentialsResponse response)
        {
            if (DorberoIdDebug.IsEnabled())
            {
                // A non-empty error is logged as an error; otherwise the credentials are
                // serialized with their JSON keys.
                if (!string.IsNullOrEmpty(response.error))
                {
                    DorberoIdDebug.LogError("GCIdentity error: " + response.error);
                }
                else
                {
                    DorberoIdDebug.LogDebug("GCIdentity token: " + JsonConvert.SerializeObject(response.credentials));
                }
            }
        }
    }
}
