/*
 * Payload asking for team chat messages newer than lastMessageTime.
 */
using System;

namespace Teams.Network
{
	[Serializable]
	public class ChatCheckNewMessageRequestData : JSONUtilityData
	{
		public int teamId;
		public long lastMessageTime;
	}
}
