/*
 * Level configuration asset whose level array starts with three difficulty groups. GetAllLevels
 * flattens every group's levelsToPlay into one array, in group order.
 */
using UnityEngine;
using System.Linq;
using M3Tournaments;

[CreateAssetMenu(fileName = "M3Tournaments", menuName = "Scriptable Objects/M3TournamentsLevels")]
public class M3TournamentSettings : ScriptableObject
{
    public LevelWithDifficulty[] levels = new LevelWithDifficulty[3];

    public int [] GetAllLevels()
    {
        return levels.SelectMany(x => x.levelsToPlay).ToArray();
    }
}
