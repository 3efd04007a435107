/*
 * Highest-priority game event that asks the quest system to run its zero quests, and counts as
 * completed once the action manager is no longer running.
 */
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;

public class RunZeroQuestsGameEvent : BaseGameEvent
{
    public RunZeroQuestsGameEvent() : base(GameEventsPriority.Highest)
    {

    }

    public override string GetName()
    {
        return "runzeroquests";
    }

    public override bool IsCompleted()
    {
        return !MonoSingleton<ActionManager>.Instance.IsRunning;
    }

    public override void Start()
    {
        MonoSingleton<QuestSystem>.Instance.TryRunZeroQuests();
    }
}
