/// <summary>
/// Analytics source ids, an item id and whether to add to level gross.
/// </summary>
public struct SourceParameters
{
    public string sourceTypeId;
    public string sourceId;
    public string itemId;
    public bool shouldAddToLevelGross;
}
