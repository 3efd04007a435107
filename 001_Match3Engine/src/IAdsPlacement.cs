/// <summary>
/// Anything that can cache an ad; broadcasters build on this.
/// </summary>
public interface IAdsPlacement 
{
    void CacheAdvertising();
}
