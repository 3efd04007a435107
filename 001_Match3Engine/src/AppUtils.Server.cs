/*
 * The part of AppUtils that needs the game server's account: the player's id, and the report of an
 * issue that carries it.
 */
using System.Text;
using UnityEngine;

public static partial class AppUtils
{
	/// <summary>
	/// The player's account id on the game server, or the local account's id until a login has been
	/// answered.
	/// </summary>
	public static string GetActualUserId()
	{
		return GameServer.Instance.GetActualId;
	}

	/// <summary>
	/// The body of a report of an issue: what support needs to find the player, their progress and
	/// the device, above the place for the player's own words.
	/// </summary>
	public static string GetReportIssueText(int coins, int match3Level)
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("User id: " + GetActualUserId());
		text.AppendLine("Version: " + Application.version);
		text.AppendLine("Coins: " + coins);
		text.AppendLine("Level: " + match3Level);
		text.AppendLine("Device: " + SystemInfo.deviceModel);
		text.AppendLine("OS: " + SystemInfo.operatingSystem);
		text.AppendLine();
		text.AppendLine("Describe the issue:");
		return text.ToString();
	}
}
