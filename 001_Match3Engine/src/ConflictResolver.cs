/*
 * Reconciles the local progress with the account's saves on the game server. Resolve loads the
 * server's saves (state.load) and compares their version (the server's date of them) with the one
 * that the local saves were last pushed as or taken from. A behaviour that merges on its own takes
 * the server's saves when theirs is higher (GetServerSaves: another device pushed since) and
 * otherwise keeps the local saves and pushes them (KeepLocalSaves, state.save); one with merging
 * disabled leaves the choice to the player (SavesResolverDialog) when the server has saves. Until the
 * saves are settled the status says which resolving is under way; it is Resolved once they are, or
 * when the server could not be reached.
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

        SaveLoadRespDTO server = result.response != null && result.response.state != null ? result.response : null;
        if (server != null && behaviour.GetAutoMergeBehaviour() == AutoMergeBehaviour.Disabled)
        {
            ManagerLocator.Get<IDialogManager>().Open<SavesResolverDialog>(UIConstants.DIALOG_SAVES_RESOLVER,
                choice => Merge(choice.CallbackType == PopupCallbackType.Accepted ? AutoMergeBehaviour.KeepLocalSaves : AutoMergeBehaviour.GetServerSaves, server),
                behaviour);
            return;
        }

        Merge(server != null && server.date > Storage.SavesData.ServerVersion ? AutoMergeBehaviour.GetServerSaves : AutoMergeBehaviour.KeepLocalSaves, server);
    }

    private void Merge(AutoMergeBehaviour merge, SaveLoadRespDTO server)
    {
        if (merge == AutoMergeBehaviour.GetServerSaves)
        {
            server.state.ServerVersion = server.date;
            Storage.SetSavesData(server.state);
            UnityEngine.Debug.Log(string.Format("Saves: the game server's taken, level {0}, {1} coins", server.state.Progress.Match3Level, server.state.Progress.Coins));
            _currentResolveStatus = ResolveStatus.Resolved;
            return;
        }

        SavesData local = Storage.SavesData;
        GameServer.Instance.UploadSaves(local, server == null ? 0 : server.date, version =>
        {
            if (version > 0)
            {
                local.ServerVersion = version;
                Storage.SaveAll(true, false);
                UnityEngine.Debug.Log(string.Format("Saves: pushed to the game server, level {0}, {1} coins", local.Progress.Match3Level, local.Progress.Coins));
            }
            _currentResolveStatus = ResolveStatus.Resolved;
        });
    }
}
