/// <summary>
/// Base account: subclasses supply id and token; by default it is active and uses "Device" auth.
/// </summary>
public abstract class UserAccount
{
	public virtual bool IsActive()
	{
		return true;
	}

	public abstract string GetId();
	public abstract string GetToken();

	public virtual string GetServerAuthType()
	{
		return "Device";
	}
}
