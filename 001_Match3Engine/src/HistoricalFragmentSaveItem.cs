/*
 * Serializable holder carrying only an integer fragment id.
 */
using System;

[Serializable]
public class HistoricalFragmentSaveItem {
    public int id;
}
