/*
 * Chooses which tutorial animations to show for the loaded level by matching each animation's
 * mechanic names against the mechanics collected from the current field data. ReadLevelMechanics
 * must run first; until then the mechanics list is empty and no animation matches.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "FueAnimationHelper", menuName = "ScriptableObject/FueAnimationHelper")]
public class FueAnimationHelper : ScriptableObject {

    public List<Match3FUEAnimElement> anims;

    List<string> CurrentlevelMechanics = new List<string>();

    public List<Match3FUEAnimElement> GetAnimsToSpawn()
    {
        List<Match3FUEAnimElement> anmisToReturn = new List<Match3FUEAnimElement>();

        for(int i = 0; i<anims.Count; i++)
        {
            for(int k = 0; k< CurrentlevelMechanics.Count;k++)
            {
                // break stops at the first shared mechanic, so each animation is added at most
                // once and in the order of anims.
                if(anims[i].mechanicNames.Contains(CurrentlevelMechanics[k]))
                {
                    anmisToReturn.Add(anims[i]);
                    break;
                }
            }
        }

        return anmisToReturn;

    }
    
    public int GetLevelMechanicsCountToShow()
    {
        ReadLevelMechanics();

        int generalAnimMechanicsCount = GetAnimsToSpawn().Count;

        // With no matching animation, one slot is still counted when a tournament event is
        // available.
        if (generalAnimMechanicsCount < 1)
            return MonoSingleton<GameController>.Instance.SpecialEvents.IsSomeoneAvialable<TournamentEventItem>() ? 1 : 0;
        else
            return generalAnimMechanicsCount;

    }

    public void ReadLevelMechanics()
    {
        MechanicsCollector tempCollector = new MechanicsCollector();
        tempCollector.CollectMechanics(MonoSingleton<Match3Engine.LevelLoadController>.Instance.currFieldData);
        CurrentlevelMechanics = tempCollector.GetMechanics();
    }


}
