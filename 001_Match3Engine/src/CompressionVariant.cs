/// <summary>
/// Compression variant types of applied asset bundles
/// </summary>
public enum CompressionVariant
{
    /// <summary>
    /// Default is 0, so an unset value reads as Default.
    /// </summary>
    Default = 0,
    ASTC = 1,
    ATC = 2,
    DTX = 3,
    PVRTC = 4
}
