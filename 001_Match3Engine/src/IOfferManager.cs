/*
 * Offer manager contract: raises OnModelUpdate, looks up an offer by placement, receives the pause
 * state, refreshes offers and reports which segments are active.
 */
using System;
using System.Collections.Generic;

public interface IOfferManager
{
    event Action OnModelUpdate;

    IOffer GetOfferByPlacement(string placement);
    void Init();
    void OnPause(bool pauseStatus);
    void UpdateOffers();
    string GetMainScenePlacement();

    IEnumerable<string> GetActiveSegemtns();
    bool IsSegmentActive(string id);
}
