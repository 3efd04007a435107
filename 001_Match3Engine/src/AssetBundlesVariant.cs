/// <summary>
/// Variant types of applied asset bundles
/// </summary>
public enum AssetBundlesVariant
{
    /// <summary>
    /// Minus one marks no variant, so the graphics variants start at zero.
    /// </summary>
    None = -1,
    GraphicsHD = 0,
    GraphicsSD = 1,
    GraphicsMD = 2
}
