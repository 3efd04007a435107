/// <summary>
/// Base for save-resolver behaviours: subclasses choose mismatch handling, auto-merge mode and
/// debug name, while the status and text keys have overridable defaults.
/// </summary>
public abstract class BaseResolverBehaviour
{
	public bool IsAutoMergeRequired()
	{
		// Returns true only for non-mismatch behaviours, and only while the friends platform
		// reports no login.
		return !IsMismatchBehaviour() && !MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn();
	}

	public abstract bool IsMismatchBehaviour();

	public abstract AutoMergeBehaviour GetAutoMergeBehaviour();

	public virtual ResolveStatus GetResolvingStatus()
	{
		return ResolveStatus.ResolvingSaves;
	}

	public abstract string GetDebugName();

	public virtual string GetTitleTextKey()
	{
		return "SavesResolver.Title";
	}

	public virtual string GetDescTextKey()
	{
		return "SavesResolver.ServerDescription";
	}
}
