/*
 * Payload carrying the coins donated; DonateTeam fills it, and it is sent under the key cn.
 */
using GameDevWare.Serialization;

namespace Teams.Network
{
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<DonateData>))]
    public class DonateData : JSONUtilityData
    {
        [ExtendedDataMember("cn")]
        public int donatedCoins;
    }
}
