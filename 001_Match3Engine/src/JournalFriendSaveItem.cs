/*
 * Serializable holder carrying only a journal friend's string id.
 */
using System;

[Serializable]
public class JournalFriendSaveItem {
    public string id;
}
