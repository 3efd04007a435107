/*
 * The game server's client: the reconciliation of the local progress with the account's after a
 * login (through the resolver behaviours, which ask the social platform), and the account's saves
 * on the server that it compares: loaded with state.load, pushed with state.save.
 */
using System;
using System.Collections.Generic;

public partial class GameServer
{
    public ConflictResolver conflictResolver = new ConflictResolver();

    /// <summary>
    /// Logs in again with the current account. onComplete runs once the server has answered or
    /// could not be reached, after the progress has been reconciled through resolverBehaviour (the
    /// start-of-game behaviour when null).
    /// </summary>
    public void UpdateAccountData(Action onComplete = null, BaseResolverBehaviour resolverBehaviour = null)
    {
        LogIn(() =>
        {
            conflictResolver.Resolve(resolverBehaviour ?? new OnStartResolverBehaviour());
            EventHelper.SafeCall(onComplete);
        });
    }

    /// <summary>
    /// The account's saves on the server (state.load): error when no answer came; a response with no
    /// state when the account has none.
    /// </summary>
    public void LoadSaves(Action<SaveLoadResult> callback)
    {
        var request = new GameServerPostRequest<string, SaveLoadRespDTO>
        {
            path = ConstantsNetwork.GET_SAVES,
            callback = response => callback(new SaveLoadResult
            {
                error = response.status != GameServerResponseStatus.Ok,
                response = response.responseData == null ? null : response.responseData.data
            })
        };
        _api.Post(request, _account, GameServerAuthType.Session);
    }

    /// <summary>
    /// Pushes the saves as the account's (state.save) in place of the server's of version previous; the
    /// callback gets the version that the server gave them, or 0 when they did not go up, and the
    /// server's error code.
    /// </summary>
    public void UploadSaves(SavesData saves, long previous, Action<long, int> callback)
    {
        saves.UpdateData();
        var request = new GameServerPostRequest<SaveUploadDTO, SaveUploadRespDTO>
        {
            path = ConstantsNetwork.UPLOAD_SAVES,
            postData = new SaveUploadDTO
            {
                state = saves,
                lang = Language.CurrentLanguage().ToString(),
                previous = previous,
                payments = new List<string>()
            },
            callback = response => callback(response.status == GameServerResponseStatus.Ok && response.responseData.data != null
                ? response.responseData.data.date
                : 0, response.responseData == null ? 0 : response.responseData.code)
        };
        _api.Post(request, _account, GameServerAuthType.Session);
    }
}
