/*
 * The player's account data on the game server: UpdateServicesData takes the account of the services
 * that the player is logged in to (UserAccountController: Facebook, the platform's social services,
 * else the device), logs in with it on the game server and reconciles the progress
 * (GameServer.UpdateAccountData).
 */
public class UserAccountData
{
	public void UpdateServicesData()
	{
		GameServer.Instance.UpdateAccountData();
	}
}
