/// <summary>
/// Base for share platforms. A type is shareable when Facebook sharing is not disabled and settings
/// exist for that type. Share turns a type and id into parameters and hands them to the subclass's
/// Share.
/// </summary>
public abstract class FacebookSocialSharePlatform : ISocialSharePlatform
{
	protected abstract void Share(SocialShareParams shareParams);

	protected FacebookSocialSharePlatform()
	{
	}

	public bool IsShareAvailable(SocialShareType type)
	{
		SocialSettings settings = ResourceManager.GetSocialSettings();
		return !settings.DisableFBSharing && settings.GetSocialShareSettings(type) != null;
	}

	public virtual void Share(SocialShareType type, string id)
	{
		SocialSettings s = ResourceManager.GetSocialSettings();
		var p = s.GetSocialShareParams(type, id);
		Share(p);
	}
}
