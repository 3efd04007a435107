/*
 * Base notifier whose viewed state is held in memory only. While viewed it reports unavailable;
 * otherwise availability falls to the optional predicate, where null means available.
 * ShoudlClearViewedOnSceneLoad returns true here, and FlagNotifier overrides it to false because
 * its state lives in the save data.
 */
using System;

public class Notifier
{
    private bool _viewed;

    public Notifier(string key, string parentKey = null,
        Predicate<SavesData> availablePredicate = null)
    {
        Key = key;
        ParentKey = parentKey;
        AvailablePredicate = availablePredicate;
    }

    public string Key { get; private set; }

    public int Value { get; private set; }
    public string ParentKey { get; private set; }

    public Predicate<SavesData> AvailablePredicate { get; private set; }

    public virtual void SetViewed(bool value, SavesData savesData)
    {
        _viewed = value;
    }

    public virtual bool IsAvailable(SavesData savesData)
    {
        if (_viewed)
            return false;

        return AvailablePredicate == null || AvailablePredicate(savesData);
    }

    public virtual bool ShoudlClearViewedOnSceneLoad()
    {
        return true;
    }
}
