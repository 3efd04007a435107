/// <summary>
/// Links an A/B group name to a streak logic that sets the streak to zero or to its previous value.
/// </summary>
[System.Serializable]
public struct StreakM3LogicAbData
{
    public string group;
    public StreakM3LogicType type;
}

public enum StreakM3LogicType
{
    SetToZero = 0,
    SetToPrevious = 1,
}
