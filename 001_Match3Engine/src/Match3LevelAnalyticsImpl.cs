/*
 * The analytics of the level in play (IMatch3LevelAnalyticsHandler, heard through the EventManager, as
 * LevelAnalyticsCollector hands the level's events on): each callback is one DevToDev event with what
 * it carries (the booster used, the moves bought and their price, the tutorial's step, the level's
 * result) and the player's level.
 */
using Assets.Scripts.Core;
using Match3Engine;
using Match3Engine.FUE;
using UnityEngine;
using static GameSettings;

[CreateAssetMenu(fileName = "Match3LevelAnalytics", menuName = "Scriptable Objects/Analytics/Match3LevelAnalytics")]
public class Match3LevelAnalyticsImpl : ScriptableObject, IMatch3LevelAnalyticsHandler
{
    /// <summary>
    /// Looked up from the DevToDev singleton on each use; every callback adds its parameters
    /// through it, then calls Send.
    /// </summary>
    private static IAnalyticsCustomEventsSender Sender
    {
        get { return MonoSingleton<DevToDevSystem>.Instance.Sender; }
    }

    public void OnLevelLogicInit(CollectLevelLogic levelLogic)
    {
        // The level's move count goes with level_init under "moves".
        Sender.AddParam("moves", levelLogic.MovesCount);
        Send("level_init");
    }

    public void OnTutorStepSeen(FUEMechanic mechanic, int index)
    {
        SendTutorStep("level_tutor_step_seen", mechanic, index);
    }

    public void OnTutorStepDone(FUEMechanic mechanic, int index)
    {
        SendTutorStep("level_tutor_step_done", mechanic, index);
    }

    public void OnUseBooster(BoosterType type)
    {
        // The booster goes out as its enum member's name, through ToString.
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_TYPE_LOWERCASE, type.ToString());
        Send("level_booster_used");
    }

    public void OnLizardReturn(int price)
    {
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_SPENT, price);
        Send("level_lizard_returned");
    }

    public void OnTurnsRefill(DealForFail deal)
    {
        // One deal gives both values: the moves bought and their price as the amount spent.
        Sender.AddParam("moves", deal.moves);
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_SPENT, deal.price);
        Send("level_moves_bought");
    }

    public void SetStreakStep(int streakStep)
    {
        Sender.AddParam("streak_step", streakStep);
        Send("level_streak_step");
    }

    public void OnLevelStart()
    {
        Send("level_start");
    }

    public void OnLevelFinish()
    {
        Send("level_finish");
    }

    public void OnLevelSuccess(LevelFinishData lfd)
    {
        Sender.AddParam("moves_left", lfd.MovesLeftCount);
        Sender.AddParam(AnalyticsConstants.DTD_CURRENCY_NAME_COINS_LOWERCASE, lfd.coins);
        Send("level_success");
    }

    public void OnLevelFail()
    {
        Send("level_fail");
    }

    public void OnLevelQuit()
    {
        Send("level_quit");
    }

    public void OnUseInfinityBooster(BoosterType type)
    {
        // Sent the same way as OnUseBooster, with a separate event name for infinity boosters.
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_TYPE_LOWERCASE, type.ToString());
        Send("level_infinity_booster_used");
    }

    private static void SendTutorStep(string eventName, FUEMechanic mechanic, int index)
    {
        Sender.AddParam("mechanic", mechanic.key);
        // The step id is the mechanic's analyticsStep plus the step's index; for example,
        // analyticsStep 10 and index 2 give step 12, so the steps of one mechanic stay in one run
        // of numbers.
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_TUTORIAL_STEP_ID, mechanic.analyticsStep + index);
        Send(eventName);
    }

    // Sends the event with the parameters added and the player's level.
    private static void Send(string eventName)
    {
        // Every event gets the player's level, read last from the stored progress, after the
        // callback's own parameters are added.
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_LEVEL_ID_LOWERCASE, MonoSingleton<StorageController>.Instance.Progress.Match3Level);
        Sender.Send(eventName);
    }
}
