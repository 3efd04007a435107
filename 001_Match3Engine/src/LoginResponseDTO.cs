/*
 * Serializable login reply with identity, token, session, country, a skill cap, string list ab and
 * tournaments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

[System.Serializable]
public class LoginResponseDTO
{
	public string id;
	public string token;
	public string reason;
	public string session;
	public string country;
	public int settingsSkillMaxLevel;
	public string[] ab;
	public List<M3Tournaments.M3TournamentDTO> m3Tournaments;
}
