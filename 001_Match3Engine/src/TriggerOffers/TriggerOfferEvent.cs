/*
 * A special event that offers something on a trigger: the game server lists it with its offer's data
 * in the event's custom data (read as T, kept by EventCustomDataProvider), and it is available only
 * while that data is there and the event's own conditions hold. LastChanceEventItem and
 * VDModificatorEventItem are such events.
 */
namespace TriggerOffers
{
    public abstract class TriggerOfferEvent<T> : SpecialEventItem
    {
        private EventCustomDataProvider<T> _dataProvider;

        protected T Data
        {
            get { return DataProvider.GetData(); }
        }

        private EventCustomDataProvider<T> DataProvider
        {
            get
            {
                if (_dataProvider == null)
                    _dataProvider = new EventCustomDataProvider<T>(this);
                return _dataProvider;
            }
        }

        public override void LoadServerSettings(SpecialEventDTO serverSettings)
        {
            base.LoadServerSettings(serverSettings);
            DataProvider.UpdateData(serverSettings);
        }

        public override bool IsAvailable()
        {
            return base.IsAvailable() && Data != null;
        }
    }
}
