/*
 * Unlock condition that compares the level reported for Match3Type.Default with the minmatch3level
 * attribute.
 */
using Match3Engine;
using UnityEngine;

public class UnlockConditionMatch3LevelCompleted : UnlockConditionBase
{
    public int match3LevelIndex;

    public override bool IsFullfilled()
    {
        // The comparison is inclusive: level 5 meets a minimum of 5, and a missing attribute reads
        // as 0.
        return GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level() >= match3LevelIndex;
    }

    public override bool ReadXml(System.Xml.XmlReader subtree)
    {
        try
        {
            match3LevelIndex = System.Convert.ToInt32(subtree.GetAttribute("minmatch3level"));
            return true;
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.Message);
        }

        return false;
    }
}
