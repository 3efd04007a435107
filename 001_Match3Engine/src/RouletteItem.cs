/*
 * A prize item asset. It has a text key, four conditions that must all pass, and an optional quest
 * that DoPostAction starts after the prize is given. Each subclass supplies its own sprite and
 * reward.
 */
using Assets.Scripts.Quests;
using UnityEngine;

public abstract class RouletteItem : ScriptableObject
{
    [Header("Text key:")]
    [SerializeField] private string _textKey;

    [Header("Сonditions:")] 
    [SerializeField] private RouletteItemQuestCodition _questCondition;
    [SerializeField] private RouletteItemBuildingCondition _buildingCondition;
    [SerializeField] private RouletteItemMatch3Condition _match3Condition;
    [SerializeField] private RouletteItemBuildingProgressCondition _buildingProgressCondition;

    [Header("Quest id:")] 
    [SerializeField] private string _questIdToStart;

    public string GetTextKey()
    {
        return _textKey;
    }

    public bool CheckConditions()
    {
        // Each condition passes on its own when its check flag is off.
        return _questCondition.Check() && _buildingCondition.Check() && _match3Condition.Check() &&
               _buildingProgressCondition.Check();
    }

    public virtual void DoPostAction()
    {
        if (!string.IsNullOrEmpty(_questIdToStart))
        {
            // A quest name with no matching quest is ignored without error.
            var q = QuestSystem.Instance.GetQuestByName(_questIdToStart);
            if (q != null)
            {
                q.Start(false, true, false, false);
            }
        }
    }

    public abstract Sprite GetUIRouletteSprite();

    public abstract BaseReward CreateChildReward();
}
