/// <summary>
/// Returns its settable Id and Token as account credentials, with Bearer as server auth type.
/// </summary>
public class ExtendedUserAccount : UserAccount
{
	public string Id { get; set; }
	public string Token { get; set; }

	public override string GetServerAuthType()
	{
		return "Bearer";
	}

	public override string GetId()
	{
		return Id;
	}

	public override string GetToken()
	{
		return Token;
	}
}
