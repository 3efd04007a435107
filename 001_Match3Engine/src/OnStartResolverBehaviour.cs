/// <summary>
/// Same settings as the map behaviour except its debug name: non-mismatch, and it keeps local
/// saves.
/// </summary>
public class OnStartResolverBehaviour : BaseResolverBehaviour
{
	public override bool IsMismatchBehaviour()
	{
		return false;
	}

	public override AutoMergeBehaviour GetAutoMergeBehaviour()
	{
		return AutoMergeBehaviour.KeepLocalSaves;
	}

	public override string GetDebugName()
	{
		return "OnStart";
	}
}
