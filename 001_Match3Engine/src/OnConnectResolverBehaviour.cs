/// <summary>
/// Resolver behaviour used when the internet becomes available. It counts as a mismatch, so
/// auto-merge is never required, and it reports its own resolving status.
/// </summary>
public class OnConnectResolverBehaviour : BaseResolverBehaviour
{
	public override bool IsMismatchBehaviour()
	{
		return true;
	}

	public override AutoMergeBehaviour GetAutoMergeBehaviour()
	{
		return AutoMergeBehaviour.KeepLocalSaves;
	}

	public override string GetDebugName()
	{
		return "OnInternetBecameAvailable";
	}

	public override ResolveStatus GetResolvingStatus()
	{
		return ResolveStatus.ResolvingSavesOnInternetBecameAvailable;
	}
}
