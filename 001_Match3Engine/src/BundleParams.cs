/// <summary>
/// Describes one asset bundle: where it loads from, plus its name, file, versions, size, checksum
/// and presence flags.
/// </summary>
public enum BundleLoadType
{
    Resources,
    Location
}

public struct BundleParams
{
    public string name;
    public string fileName;
    public int version;
    public int filesize;
    public uint crc;
    public int fullVersion;
    public bool isExist;
    public bool isStreamingAssets;
}
