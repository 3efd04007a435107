/*
 * Payload changing the player's team: the fields a leader can change, under the same short keys as
 * CreateTeamData.
 */
using GameDevWare.Serialization;

namespace Assets.Scripts.Core.Data
{
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<UpdateTeamData>))]
    public class UpdateTeamData : JSONUtilityData
    {
        [ExtendedDataMember("name")]
        public string teamName;

        [ExtendedDataMember("aid")]
        public int avatarId;

        [ExtendedDataMember("d")]
        public string description;

        [ExtendedDataMember("tt")]
        public int teamType;

        [ExtendedDataMember("ml")]
        public int minMatch3Level;
    }
}
