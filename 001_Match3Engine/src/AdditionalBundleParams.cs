/// <summary>
/// Serializable holder for a single bundle name, so Unity can store it.
/// </summary>
[System.Serializable]
public struct AdditionalBundleParams
{
    public string name;
}
