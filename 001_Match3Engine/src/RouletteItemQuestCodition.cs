/*
 * Passes only when the quest named by the condition value exists and is complete.
 */
using Assets.Scripts.Quests;

[System.Serializable]
public class RouletteItemQuestCodition : RouletteItemCondition
{
    protected override bool CheckCondition()
    {
        var q = QuestSystem.Instance.GetQuestByName(_conditionValue);
        return q != null && q.Status == Quest.State.Complete;
    }
}
