/*
 * A set of mechanic sets that an event adds to the board (its reskinned fruits, its items), found
 * by name; the event hands it to the match-3 module (Match3Module.AddEventMechanicsSO) before its
 * level starts.
 */
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

[CreateAssetMenu(fileName = "MechanicsSettings", menuName = "Match3/MechanicsSettings")]
public class MechanicsSettings : ScriptableObject
{
	public List<MechanicSet> mechanicSets = new List<MechanicSet>();

	/// <summary>
	/// The set of that name, or null when this settings has none.
	/// </summary>
	public MechanicSet GetMechanicSetByName(string mechSetName)
	{
		return mechanicSets.Find(x => x != null && x.name == mechSetName);
	}
}
