/*
 * Serializable record of a platform name with two integer version numbers.
 */
using UnityEngine;

[System.Serializable]
public class ClientVersionsDTO
{
	public string platform;
	public int gameversion;
	public int version;
}
