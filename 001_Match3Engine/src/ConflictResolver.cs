/*
 * Reconciles the local progress with the account's saves on the game server. Resolve loads the
 * server's saves (state.load) and compares their version (the server's date of them) with the one
 * that the local saves were last taken from or pushed as by a logged-in player (a log-out's push to
 * the device's own account leaves it). Where the behaviour's merging on its own is
 * not required (IsAutoMergeRequired: a logged-in player, a mismatch) and the server's saves are of
 * another version, or where its merging is disabled, the player chooses (SavesResolverDialog);
 * otherwise the behaviour's GetAutoMergeBehaviour settles them (KeepLocalSaves: the local saves are
 * pushed, state.save). A push that the server refuses as not based on its current saves
 * (MISMATCH_ERROR_CODE) resolves again through OnMismatchResolverBehaviour. Saves taken show their
 * coins and stars in the top panel. Until the saves are settled the status says which resolving is
 * under way; it is Resolved once they are, or when the server could not be reached.
 */
using Assets.Scripts.Core;

public class ConflictResolver
{
    private ResolveStatus _currentResolveStatus = ResolveStatus.Resolved;

    public ResolveStatus CurrentResolveStatus
    {
        get { return _currentResolveStatus; }
    }

    private static StorageController Storage
    {
        get { return MonoSingleton<StorageController>.Instance; }
    }

    public void Resolve(BaseResolverBehaviour behaviour)
    {
        _currentResolveStatus = behaviour.GetResolvingStatus();
        GameServer.Instance.LoadSaves(result => OnServerSaves(behaviour, result));
    }

    private void OnServerSaves(BaseResolverBehaviour behaviour, SaveLoadResult result)
    {
        if (result.error)
        {
            _currentResolveStatus = ResolveStatus.Resolved;
            return;
        }

        // A load with no saves (version 0) answers an empty state.
        SaveLoadRespDTO server = result.response != null && result.response.state != null && result.response.date > 0 ? result.response : null;
        if (server != null && (behaviour.GetAutoMergeBehaviour() == AutoMergeBehaviour.Disabled || !behaviour.IsAutoMergeRequired() && server.date != Storage.SavesData.ServerVersion))
        {
            ManagerLocator.Get<IDialogManager>().Open<SavesResolverDialog>(UIConstants.DIALOG_SAVES_RESOLVER,
                choice => Merge(choice.CallbackType == PopupCallbackType.Accepted ? AutoMergeBehaviour.KeepLocalSaves : AutoMergeBehaviour.GetServerSaves, server),
                behaviour);
            return;
        }

        Merge(behaviour.GetAutoMergeBehaviour(), server);
    }

    private void Merge(AutoMergeBehaviour merge, SaveLoadRespDTO server)
    {
        if (merge == AutoMergeBehaviour.GetServerSaves)
        {
            server.state.ServerVersion = server.date;
            Storage.SetSavesData(server.state);
            UnityEngine.Debug.Log(string.Format("Saves: the game server's taken, level {0}, {1} coins", server.state.Progress.Match3Level, server.state.Progress.Coins));
            UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs { eventType = UIEventType.CoinsUpdated, NewValue = server.state.Progress.Coins });
            UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs { eventType = UIEventType.StarsUpdated, NewValue = server.state.Progress.Stars });
            _currentResolveStatus = ResolveStatus.Resolved;
            return;
        }

        SavesData local = Storage.SavesData;
        GameServer.Instance.UploadSaves(local, server == null ? 0 : server.date, (version, code) =>
        {
            if (code == GameServerResponseStatuses.MISMATCH_ERROR_CODE)
            {
                Resolve(new OnMismatchResolverBehaviour());
                return;
            }
            if (version > 0)
            {
                if (MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn())
                {
                    local.ServerVersion = version;
                }
                Storage.SaveAll(true, false);
                UnityEngine.Debug.Log(string.Format("Saves: pushed to the game server, level {0}, {1} coins", local.Progress.Match3Level, local.Progress.Coins));
            }
            _currentResolveStatus = ResolveStatus.Resolved;
        });
    }
}
