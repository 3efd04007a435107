/*
 * Cutscene action that finishes at once and, if its condition holds, starts a list of quests after
 * the action manager stops running. The condition names a plant that must exist in the magic box
 * and be unlocked. After starting the quests, the coroutine passes all cutscene stages at once and
 * saves all storage.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Quests;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PassQuestsWithCondition : ScActionBase
{
    /// <summary>
    /// The checks below accept all four constant values, each tied to one plant element name.
    /// </summary>
    [Tooltip("Now only <IsWartermelonOpen> value work")]
    public string conditionType;

    private const string COND_IS_WATERMELON_OPEN = "IsWartermelonOpen";
    private const string COND_IS_PUMPKIN_OPEN = "IsPumpkinOpen";
    private const string COND_IS_FRUITTREE_OPEN = "IsFruitTreeOpen";
    private const string COND_IS_MONEYTREE_OPEN = "IsMoneyTreeOpen";

    public List<string> questsToRun;

    public override void Start()
    {
        base.Start();
        // Finish is called before the check, so the action never waits on the quests; the
        // coroutine runs on GameController rather than on this action.
        Finish();
        if (CheckCondition())
            MonoSingleton<GameController>.Instance.StartCoroutine(PassQuests());
    }

    private bool CheckCondition()
    {
        // Null, empty or unrecognised values, and a missing or locked plant, all give false.
        if (string.IsNullOrEmpty(conditionType))
            return false;

        if (conditionType.Equals(COND_IS_WATERMELON_OPEN))
        {
            PlantElement plantElement = MonoSingleton<GameController>.Instance.MagicBox.GetPlantElementByName("Watermelon");
            if (plantElement != null && plantElement.Locked == false)
                return true;
        }
        else if (conditionType.Equals(COND_IS_PUMPKIN_OPEN))
        {
            PlantElement plantElement = MonoSingleton<GameController>.Instance.MagicBox.GetPlantElementByName("Pumpkin");
            if (plantElement != null && plantElement.Locked == false)
                return true;
        }
        else if (conditionType.Equals(COND_IS_FRUITTREE_OPEN))
        {
            PlantElement plantElement = MonoSingleton<GameController>.Instance.MagicBox.GetPlantElementByName("FruitTree");
            if (plantElement != null && plantElement.Locked == false)
                return true;
        }
        else if (conditionType.Equals(COND_IS_MONEYTREE_OPEN))
        {
            PlantElement plantElement = MonoSingleton<GameController>.Instance.MagicBox.GetPlantElementByName("MoneyTree");
            if (plantElement != null && plantElement.Locked == false)
                return true;
        }
        return false;
    }

    private IEnumerator PassQuests()
    {
        // Polls once per frame until the running cutscene ends, so the quests start only after it.
        while (MonoSingleton<Assets.Scripts.Cutscene.ActionManager>.Instance.IsRunning)
        {
            yield return 0;
        }

        foreach (string questName in questsToRun)
        {
            Quest quest = MonoSingleton<QuestSystem>.Instance.GetQuestByName(questName);

            // Names with no matching quest are skipped.
            if (quest != null)
                quest.Start(true);
        }

        MonoSingleton<Assets.Scripts.Cutscene.ActionManager>.Instance.PassAllStagesImmediately();
        MonoSingleton<StorageController>.Instance.SaveAll();
    }
}
