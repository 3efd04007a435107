/// <summary>
/// PvP turn state: loading, my turn, or the opponent's turn.
/// </summary>
public enum PvPState
{
    loading = 0, myTurn = 1, opponentTurn = 2
}
