/*
 * State-machine state with enter, update with delta time, and exit. It also handles board input:
 * double click, swap toward a side, booster spawn at a cell, and closing a move.
 */
using Match3Engine;

public interface IState
{
    void OnEnterState();
    void OnUpdateState(float deltaTime);
    void OnExitState();

    void DoublebClick(int x, int y);
    void Swap(int x, int y, Side side);
    void SpawnBooster(int x, int y, BoosterType booster);
    void CloseMove();    
}
