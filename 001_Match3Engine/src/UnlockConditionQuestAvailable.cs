/*
 * Unlock condition over a comma-separated quest list, where each quest must either be Available or
 * not be, as the matching entry of the available attribute says. Statuses come from the active
 * scene's quests through QuestSystem.
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;
using UnityEngine;

public class UnlockConditionQuestAvailable : UnlockConditionBase
{
    private List<string> _questsNames;
    private List<bool> _questsStatus = new List<bool>();

    public override bool IsFullfilled()
    {
        for (int i = 0; i < _questsNames.Count; i++)
        {
            Quest quest = QuestSystem.Instance.GetQuestByName(_questsNames[i]);
            if(quest == null)
            {
                return false;
            }

            // Example: questname "a,b" with available "true,false" holds only when a is Available
            // and b is not; any unknown name fails the check.
            if(_questsStatus[i] && quest.Status != Quest.State.Available ||
                !_questsStatus[i] && quest.Status == Quest.State.Available)
            {
                return false;
            }
        }

        return true;
    }

    public override bool ReadXml(System.Xml.XmlReader subtree)
    {
        try
        {
            _questsNames = new List<string>(subtree.GetAttribute("questname").Split(','));

            string questsStatus = subtree.GetAttribute("available");
            // With no available attribute, every listed quest must be Available. A missing
            // questname makes Split throw, and the error is logged and parsing returns false.
            if(string.IsNullOrEmpty(questsStatus))
            {
                for (int i = 0; i < _questsNames.Count; i++)
                {
                    _questsStatus.Add(true);
                }
            }
            else
            {
                string[] status = questsStatus.Split(',');

                for (int i = 0; i < status.Length; i++)
                {
                    _questsStatus.Add(bool.Parse(status[i]));
                }
            }
            return true;
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.Message);
        }

        return false;
    }
}
