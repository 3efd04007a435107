/*
 * Asset holding one list of sector data; Roulette chooses a set by spins used.
 */
using System.Collections.Generic;

using UnityEngine;

[CreateAssetMenu(fileName = "RouletteItem", menuName = "Scriptable Objects/Roulette/Sectors set")]
public class RouletteSectorsSet : ScriptableObject {
    public List<RouletteSectorData> sectors;
}
