/*
 * An asset holding the leaderboard ids and the list of achievement nodes, with a typed lookup that
 * returns the first node matching a condition.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "AchievementsSettings", menuName = "Scriptable Objects/Achievements/AchievementsSettings")]
public class AchievementsSettings : ScriptableObject
{
    public string googlePlayLeaderboardId;
    public string gameCenterLeaderboardId;

    [HideInInspector]
    public List<AchievementNode> nodes = new List<AchievementNode>();

    /// <summary>
    /// Scans nodes in list order and skips entries that are not a T. Returns the first one that
    /// passes the predicate, or null if none does, which includes an empty list.
    /// </summary>
    public T GetNode<T>(System.Predicate<T> predicate) where T: AchievementNode
    {
        for (int i = 0; i < nodes.Count; i++ )
        {
            T node = nodes[i] as T;
            if(node != null && predicate(node))
            {
                return node;
            }
        }

        return default(T);
    }
}
