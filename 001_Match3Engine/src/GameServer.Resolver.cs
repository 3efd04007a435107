/*
 * The game server's client: the reconciliation of the local progress with the account's after a
 * login (it waits on the resolver behaviours, which ask the social platform).
 */
using System;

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
}
