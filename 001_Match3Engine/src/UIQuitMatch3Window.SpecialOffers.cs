/*
 * UIQuitMatch3Window's part that waits on the special offers (GameController.SpecialOffers): the
 * offer for a player with no lives left, shown once the garden loads.
 */
public partial class UIQuitMatch3Window
{
    partial void ShowNoLivesSpecialOffer()
    {
        SourceParameters sourceParameters = new SourceParameters
        {
            sourceTypeId = AnalyticsUtils.GetLevelSourceTypeId(),
            sourceId = "special_offer",
            itemId = AnalyticsUtils.GetChallengeId()
        };
        GameController.Instance.SpecialOffers.ShowRandomSpecialOffer(SpecialOfferLocation.NoLives, sourceParameters);
    }
}
