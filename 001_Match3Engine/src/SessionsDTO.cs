/*
 * Serializable container of queued event packs plus a break session id and a break event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SessionsDTO
{
	public List<GameServerOfflineEventsPack> Packs;
	public string BreakSid;
	public GameServerOfflineEvent BreakEvent;
}
