/// <summary>
/// Offer segment, identified by Id, that reports whether it is active.
/// </summary>
public interface IOfferSegment
{
    string Id { get; }
    bool IsActive();
}
