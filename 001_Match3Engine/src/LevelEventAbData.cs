/// <summary>
/// Serializable pairing of an A/B group name with a promo type string.
/// </summary>
[System.Serializable]
public struct LevelEventAbData
{
    public string group;
    public string promoType;
}
