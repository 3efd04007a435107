/*
 * Builds the fixed set of flag-backed notifiers. Each one pairs a UIConstants key with a progress
 * flag and a parent key: five notifiers hang under the journal key and the wardrobe notifier hangs
 * under the magic-box key.
 */
using System.Collections.Generic;

public class UINotificationLoader
{
    /// <summary>
    /// This is an iterator, so each enumeration creates new notifier instances in this order.
    /// Nothing is built until a caller enumerates it.
    /// </summary>
    public IEnumerable<Notifier> LoadUINotifications()
    {
        yield return new FlagNotifier(UIConstants.UI_NOTIFICATION_KEY_QUESTS,
            UINotificationsFlags.NewQuest, UIConstants.UI_NOTIFICATION_KEY_JOURNAL);
        yield return new FlagNotifier(UIConstants.UI_NOTIFICATION_KEY_STORY_PHOTOS,
            UINotificationsFlags.NewStoryPhoto, UIConstants.UI_NOTIFICATION_KEY_JOURNAL);
        yield return new FlagNotifier(UIConstants.UI_NOTIFICATION_KEY_HISTORICAL_PHOTOS,
            UINotificationsFlags.NewHistoricalPhoto, UIConstants.UI_NOTIFICATION_KEY_JOURNAL);
        // The friends and shop predicates ignore the save data they receive and read the journal
        // settings on every availability check. That check runs only after FlagNotifier finds the
        // flag set.
        yield return new FlagNotifier(UIConstants.UI_NOTIFICATION_KEY_FRIENDS,
            UINotificationsFlags.NewFriend, UIConstants.UI_NOTIFICATION_KEY_JOURNAL,
            x => ResourceManager.GetJournalSettings().IsFriendsTabEnabled());
        yield return new FlagNotifier(UIConstants.UI_NOTIFICATION_KEY_SHOP,
            UINotificationsFlags.NewShopItem, UIConstants.UI_NOTIFICATION_KEY_JOURNAL,
            x => ResourceManager.GetJournalSettings().IsShopTabEnabled());

        yield return new FlagNotifier(UIConstants.UI_NOTIFICATION_KEY_WARDROBE,
            UINotificationsFlags.NewWardrobeItem, UIConstants.UI_NOTIFICATION_KEY_MAGIC_BOX);
    }
}
