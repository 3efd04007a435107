using M3Tournaments;
using UnityEngine;

public class UIBaseLeaderboardElement : MonoBehaviour
{
    public virtual void SetUIItemData(M3TournamentLeaderboardDTO itemDTO, TournamentPart part)
    {
    }

    public virtual void ClearUIItemData()
    {
    }
}
