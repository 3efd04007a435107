/*
 * Event-handler contract that receives a match-3 level's analytics callbacks: logic init, tutorial
 * steps, booster and infinity-booster use, refills and streaks, and the start, finish, success,
 * fail and quit outcomes.
 */
using Match3Engine;
using Match3Engine.FUE;
using static GameSettings;

public interface IMatch3LevelAnalyticsHandler : IEventHandler
{
    void OnLevelLogicInit(CollectLevelLogic levelLogic);
    void OnTutorStepSeen(FUEMechanic mechanic, int index);
    void OnTutorStepDone(FUEMechanic mechanic, int index);

    void OnUseBooster(BoosterType type);
    void OnLizardReturn(int price);
    void OnTurnsRefill(DealForFail deal);
    void SetStreakStep(int streakStep);

    void OnLevelStart();
    void OnLevelFinish();
    /// <summary>
    /// Only success carries a payload, the LevelFinishData; fail and quit pass nothing.
    /// </summary>
    void OnLevelSuccess(LevelFinishData lfd);
    void OnLevelFail();
    void OnLevelQuit();
    void OnUseInfinityBooster(BoosterType type);
}
