/// <summary>
/// Bit flags that combine with OR; for example, NewQuest | NewFriend is 0x9.
/// </summary>
public enum UINotificationsFlags
{
    NewQuest = 0x1,
    NewStoryPhoto = 0x2,
    NewHistoricalPhoto = 0x4,
    NewFriend = 0x8,
    NewShopItem = 0x10,
    NewWardrobeItem = 0x20
}
