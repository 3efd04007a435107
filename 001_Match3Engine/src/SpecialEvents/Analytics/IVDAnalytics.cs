namespace SpecialEvents.Analytics
{
    /// <summary>
    /// Analytics handler for the Valentine's Day event: its start and tutorial, prizes, the x2
    /// modifier and the elite pass.
    /// </summary>
    public interface IVDAnalytics : IEventHandler
    {
        void OnVDStart();

        void OnVDFUE();

        void OnVDPrize(string tier, string prize, string prizeType, int levelIdEvent);

        void OnVDX2Activate(int x2EndTime, int levelIdEvent, string sourceId);

        void OnVDElitePassPurchase(string price, string status);

        void OnVDElitePassShow(int isAuto);
    }
}
