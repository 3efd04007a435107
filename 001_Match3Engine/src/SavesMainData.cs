/// <summary>
/// Main save summary that holds a level and a coin count.
/// </summary>
public struct SavesMainData
{
    public int level;
    public int coins;
}
