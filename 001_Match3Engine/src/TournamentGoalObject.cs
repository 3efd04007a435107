/*
 * Pairs a tournament goal with a Unity GameObject for inspector serialization.
 */
using UnityEngine;

[System.Serializable]
public class TournamentGoalObject
{
    public TournamentGoals goal;
    public GameObject go;
}
