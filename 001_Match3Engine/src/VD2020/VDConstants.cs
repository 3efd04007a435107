using Match3Engine;

namespace VD2020
{
    /// <summary>
    /// Names for the berry mechanic prefix, the event bundle, its mechanics settings asset and the
    /// thanks dialog.
    /// </summary>
    public class VDConstants
    {
        public const string VD_BERRY_WS = "BerryWS";
        public const string EVENT_BUNDLE_NAME = "event_vd2020";
        public const string MECHANICS_SETTINGS_NAME = "VD2020Reskins";
        public const string THANKS_FOR_PURCHASE_DIALOG = "VDThanksForPurchaseDialog";
    }
}
