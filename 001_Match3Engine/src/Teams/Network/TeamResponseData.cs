/*
 * Team summary with short wire keys. TryConnectByDeepLink copies fields with these names from a
 * search result into a TeamItem, turning teamType 0 into Open and teamLeague into Language.
 */
using GameDevWare.Serialization;

namespace Teams.Network
{
    /// <summary>
    /// The lg key is named teamLeague here but teamLanguage in MyTeamResponse.
    /// </summary>
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<TeamResponseData>))]
    public class TeamResponseData : JSONUtilityData
    {
        [ExtendedDataMember("name")]
        public string teamName;

        [ExtendedDataMember("tid")]
        public int teamId = -1;

        [ExtendedDataMember("ce")]
        public int creatorID;

        [ExtendedDataMember("aid")]
        public int avatarId;

        [ExtendedDataMember("d")]
        public string description;

        [ExtendedDataMember("lg")]
        public string teamLeague;

        //0 – Open - доступна для вступления
        //1 – RequestOnly - требуется одобрение со стороны лидера (Capitan)
        [ExtendedDataMember("tt")]
        public int teamType;

        [ExtendedDataMember("ml")]
        public int minMatch3Level;

        [ExtendedDataMember("pw")]
        public int power;

        [ExtendedDataMember("mc")]
        public int membersCount;
    }
}
