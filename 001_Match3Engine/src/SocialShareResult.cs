/// <summary>
/// Share outcomes of ok, cancelled or error, where Ok is the default.
/// </summary>
public enum SocialShareResult {
    Ok,
    Cancelled,
    Error
}
