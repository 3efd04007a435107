/*
 * A ScriptableObject asset, created from the editor asset menu, holding tournament switches and
 * thresholds such as the disable flag and the minimum finished level used by the level-end panel.
 */
using M3Tournaments;
using UnityEngine;

[CreateAssetMenu(fileName = "TournamentSettings", menuName = "Scriptable Objects/Torunaments/Tournament Settings")]
public class TournamentSettings : ScriptableObject
{
    public bool disableTournaments = false;
    public bool useFakeTournamentServer = false;
    
    public M3TournamentReward fueReward;

    public int minM3LevelForTournaments = 30;
    public int minValueToShowLB = 50;
    public int minutesToShowIcon = 120;
    public bool tournamentLevelsSeq = false;
}
