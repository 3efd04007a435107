/*
 * Offer contract: a priority, the placements where the offer appears, its UI assets, its active
 * packs, availability, and an optional time limit with expiry and seconds left.
 */
using System.Collections.Generic;

public interface IOffer
{
    int Priority { get; }
    IEnumerable<string> GetPlacements();
    IOfferAssets GetAssets();
    IEnumerable<IOfferPack> GetActivePacks();

    bool IsAvailable();
    void UpdatePacks();
    bool IsTimedOffer();
    bool IsExpired();
    int GetSecondsLeft();
}
