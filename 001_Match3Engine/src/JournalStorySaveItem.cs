/*
 * Serializable holder carrying only a journal story's string id.
 */
using System;

[Serializable]
public class JournalStorySaveItem {
    public string id;
}
