/*
 * Serializable save upload request (state, language, previous value, payments) and its date reply.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SaveUploadDTO
{
	public SavesData state;
	public string lang;
	public long previous;
	public List<string> payments;
}

[System.Serializable]
public class SaveUploadRespDTO
{
	public long date;
}
