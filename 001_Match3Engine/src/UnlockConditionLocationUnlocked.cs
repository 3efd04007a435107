/*
 * Unlock condition met once the current chapter's LocationIndex reaches the threshold read from
 * the locationindex attribute.
 */
using Assets.Scripts.Quests;

public class UnlockConditionLocationUnlocked : UnlockConditionBase
{
    private int _locationIndex;

    public override bool IsFullfilled()
    {
        Chapter chapter = QuestSystem.Instance.GetCurrentChapter();
        return chapter.LocationIndex >= _locationIndex;
    }

    public override bool ReadXml(System.Xml.XmlReader subtree)
    {
        try
        {
            // A missing attribute converts to 0; non-numeric text throws, gets logged, and gives
            // false.
            _locationIndex = System.Convert.ToInt32(subtree.GetAttribute("locationindex"));
            return true;
        }
        catch (System.Exception exc)
        {
            UnityEngine.Debug.LogError(exc.Message);
        }

        return false;
    }
}
