/*
 * Journal save block that snapshots what the game's Journal, reached through the GameController
 * singleton, has unlocked. It saves story ids, unlocked friend ids and, for every historical
 * photo, its fragment bit mask. UpdateBlock rebuilds all three lists from scratch on each call, so
 * they hold the current journal state rather than accumulating.
 */
using GameDevWare.Serialization;
using System.Collections.Generic;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<JournalBlock>))]
public class JournalBlock {

    [ExtendedDataMember("s", DataMemberSerializationOptions.SerializeToSaveFile)]
    public List<string> stories;

    [ExtendedDataMember("f", DataMemberSerializationOptions.SerializeToSaveFile)]
    public List<string> friends;

    [ExtendedDataMember("h", DataMemberSerializationOptions.SerializeToSaveFile)]
    public List<HistoricalPhotoSaveItem> historical;

    [ExtendedDataMember("r", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int rewardId;

    [ExtendedDataMember("lrk", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int lastRewardKeys;

    #region RefreshCurrent

    public void UpdateBlock()
    {
        UpdateStories();
        UpdateFriends();
        UpdateHistorical();
    }

    private void UpdateStories()
    {
        // Each list is cleared before refilling, so it must be non-null before UpdateBlock runs.
        stories.Clear();
        foreach (StoryPhoto story in MonoSingleton<GameController>.Instance.Journal.GetUnlockedStoryPhotos())
            stories.Add(story.Id);
    }

    private void UpdateFriends()
    {
        friends.Clear();
        // Only unlocked friends are kept.
        foreach (JournalFriend friend in MonoSingleton<GameController>.Instance.Journal.GetAllJournalFriends())
            if (friend.Unlocked)
                friends.Add(friend.Id);
    }

    private void UpdateHistorical()
    {
        historical.Clear();
        foreach (HistoricalPhoto photo in MonoSingleton<GameController>.Instance.Journal.GetAllHistoricalPhotos())
        {
             // Every photo gets an entry, even with no unlocked fragments, in which case Frags
             // stays 0.
             HistoricalPhotoSaveItem item = new HistoricalPhotoSaveItem() {
                 Id = photo.Id,
                 Frags = 0
             };

             foreach (PhotoFragment fragment in photo.GetUnlockedFragments())
             {
                 // Fragment ids are 1-based: id 1 sets bit 0 and id 3 sets bit 2, so fragments 1
                 // and 3 give Frags 0b101 (5). A long fits ids 1 to 64.
                 item.Frags |= (1L << (fragment.Id - 1));
             }
            
            historical.Add(item);
        }
    }
    #endregion

    public bool CheckFUEQuestByCoinsFlags()
    {
        // Returns true whatever the block holds.
        return true;
    }
}
