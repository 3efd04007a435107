/// <summary>
/// Mismatch behaviour with auto-merge disabled, its own resolving status, and mismatch-specific
/// title and description keys. IsAutoMergeRequired always returns false for it.
/// </summary>
public class OnMismatchResolverBehaviour : BaseResolverBehaviour
{
	public override bool IsMismatchBehaviour()
	{
		return true;
	}

	public override AutoMergeBehaviour GetAutoMergeBehaviour()
	{
		return AutoMergeBehaviour.Disabled;
	}

	public override ResolveStatus GetResolvingStatus()
	{
		return ResolveStatus.ResolvingSavesOnMismatch;
	}

	public override string GetDebugName()
	{
		return "OnMismatch";
	}

	public override string GetTitleTextKey()
	{
		return "SavesResolver.TitleMismatch";
	}

	public override string GetDescTextKey()
	{
		return "SavesResolver.DescMismatch";
	}
}
