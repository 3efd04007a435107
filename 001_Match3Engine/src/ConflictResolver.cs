/*
 * Tells where the reconciliation of the local progress with the game server's stands. Resolve
 * applies a resolver behaviour once the account's data has been handled: a behaviour that merges
 * on its own (keeping the local saves or taking the server's) leaves nothing to ask, so the status
 * is Resolved; one with merging disabled leaves the choice to the player, and the status says
 * which resolving is under way.
 */
public class ConflictResolver
{
    private ResolveStatus _currentResolveStatus = ResolveStatus.Resolved;

    public ResolveStatus CurrentResolveStatus
    {
        get { return _currentResolveStatus; }
    }

    public void Resolve(BaseResolverBehaviour behaviour)
    {
        _currentResolveStatus = behaviour.GetAutoMergeBehaviour() == AutoMergeBehaviour.Disabled
            ? behaviour.GetResolvingStatus()
            : ResolveStatus.Resolved;
    }
}
