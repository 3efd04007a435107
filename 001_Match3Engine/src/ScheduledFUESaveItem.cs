/*
 * Holds one name string in a [Serializable] class.
 */
using System;

[Serializable]
public class ScheduledFUESaveItem {
    public string name;
}
