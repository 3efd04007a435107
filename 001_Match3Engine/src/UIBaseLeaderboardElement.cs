/*
 * Base for leaderboard row views. All three methods are empty virtual hooks that subclasses
 * override to fill or clear a row.
 */
using M3Tournaments;
using UnityEngine;

public class UIBaseLeaderboardElement : MonoBehaviour
{
    public virtual void SetUIItemData(M3TournamentLeaderboardDTO itemDTO, TournamentPart part)
    {
    }

    public virtual void SetUIItemData(M3TournamentLeaderboardDTO itemDTO, M3Tournament tournament)
    {
    }

    public virtual void ClearUIItemData()
    {
    }
}
