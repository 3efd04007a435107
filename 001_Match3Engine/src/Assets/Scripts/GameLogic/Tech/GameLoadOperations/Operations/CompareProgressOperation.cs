/*
 * Brings local progress in line with the server during loading when a Facebook session exists, and
 * finishes at once otherwise. Do asks GameServer to update account data with
 * OnProgressComparingResolved as its callback. That callback waits for the conflict resolver to
 * reach Resolved. Then, if the friends platform is logged in, it starts loading friends and the
 * invitee check, and completes the operation.
 */
namespace Assets.Scripts.GameLogic.Tech.GameLoadOperations.Operations
{
    public class CompareProgressOperation : GameLoadOperation
    {
        public override void Do()
        {
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                GameServer.Instance.UpdateAccountData(OnProgressComparingResolved, null);
            }
            else
            {
                CompleteOperation();
            }
        }


        private void OnProgressComparingResolved()
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                UnityEngine.Debug.LogFormat("OnProgressComparingResolved() called, CurrentResolveStatus: {0}", GameServer.Instance.conflictResolver.CurrentResolveStatus);
            }

            if (GameServer.Instance.conflictResolver.CurrentResolveStatus == ResolveStatus.Resolved)
            {
                // Friend loading and the invitee check are only started here; completion does not
                // wait for them.
                if (MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn())
                {
                    MonoSingleton<SocialController>.Instance.FriendsPlatform.LoadFriends(null);
                    MonoSingleton<SocialController>.Instance.FriendsPlatform.FBCheckInvitee();
                }
                CompleteOperation();
            }
            else
            {
                // Polls again after one second until the conflict resolver reports Resolved; the
                // operation does not complete before that.
                InvokeHelper.Invoke(OnProgressComparingResolved, 1f, false);
            }
        }
    }
}
