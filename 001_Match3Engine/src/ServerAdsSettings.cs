/*
 * Loads ad units from the server and reports them to a caller's callback as a LoadAdUnitsResult. A
 * successful reply carries lazily parsed units; a failure carries only success = false.
 */
using Assets.Scripts.Server;
using SimpleJSON;
using System;

using System.Collections.Generic;

public class ServerAdsSettings : IAdsSettings
{
	public ServerAdsSettings()
	{
	}

	public void LoadAdUnits(Action<LoadAdUnitsResult> callback)
	{
		Server.Instance.GetAdvertising((success, data) =>
		{
			this.OnGotAdvertising(success, data, callback);
		});
	}

	/// <summary>
	/// On failure the units field is left at its default.
	/// </summary>
	private void OnGotAdvertising(bool success, string resp, Action<LoadAdUnitsResult> callback)
	{
		if (success)
		{
			callback(new LoadAdUnitsResult
			{
				success = true,
				units = GetUnitsByJSON(resp)
			});
		}
		else
		{
			callback(new LoadAdUnitsResult
			{
				success = false
			});
		}
	}

	/// <summary>
	/// An iterator: nothing is parsed until the units are enumerated, so a JSON error surfaces at
	/// the consumer and each new enumeration parses again. Entries for which CreateAdUnitByJSON
	/// returns null are skipped.
	/// </summary>
	private IEnumerable<AdUnit> GetUnitsByJSON(string jsonString)
	{
		JSONArray unitsJSON = (JSONNode.Parse(jsonString)["data"] as JSONArray);
		for (int i = 0; i < unitsJSON.Count; i++)
		{
			AdUnit unit = AdUnit.CreateAdUnitByJSON(unitsJSON[i]);
			if (unit != null)
			{
				yield return unit;
			}
		}
	}
}
