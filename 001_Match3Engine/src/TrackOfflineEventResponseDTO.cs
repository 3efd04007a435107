/*
 * Serializable response record holding a session string.
 */
using System;

[Serializable]
public class TrackOfflineEventResponseDTO
{
	public string session;
}
