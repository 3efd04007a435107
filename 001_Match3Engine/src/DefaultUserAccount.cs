/*
 * Account that uses the device's unique identifier as both id and token.
 */
using UnityEngine;

public class DefaultUserAccount : UserAccount
{
	public override string GetId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public override string GetToken()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}
