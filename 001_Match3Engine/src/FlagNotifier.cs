/*
 * Keeps a notifier's state in saved progress flags instead of a field. Marking it viewed removes
 * its flags and unmarking adds them back. It is available only while those flags are set and the
 * optional predicate allows it, and its state is not reset on scene load.
 */
using System;

public class FlagNotifier : Notifier
{
    private UINotificationsFlags _flags;

    public FlagNotifier(string key, UINotificationsFlags flags,
        string parentKey = null,
        Predicate<SavesData> availablePredicate = null) : base(key, parentKey, availablePredicate)
    {
        _flags = flags;
    }

    public override void SetViewed(bool value, SavesData savesData)
    {
        if (value)
        {
            savesData.Progress.RemoveUINotificationflags(_flags);
        }
        else
        {
            savesData.Progress.AddUInotificationFlags(_flags);
        }
    }

    public override bool IsAvailable(SavesData savesData)
    {
        if (!savesData.Progress.CheckUINotificationFlags(_flags))
            return false;

        return AvailablePredicate == null || AvailablePredicate(savesData);
    }

    public override bool ShoudlClearViewedOnSceneLoad()
    {
        return false;
    }
}
