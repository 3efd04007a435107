namespace Assets.Scripts.CustomAnalyticsEvents
{
    /// <summary>
    /// Analytics handler for the rate-us prompt: the rating given, and a positive rating.
    /// </summary>
    public interface IRateUsAnalytics : IEventHandler
    {
        void RateUs(int value);

        void RateUsPositive();
    }
}
