/*
 * Payload for creating a team; ExtendedDataMember sends each field under a short key such as tt or
 * ml.
 */
using GameDevWare.Serialization;

namespace Teams.Network
{
    /// <summary>
    /// The fields mirror the first fields of TeamResponseData and MyTeamResponse and use the same
    /// keys.
    /// </summary>
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<CreateTeamData>))]
    public class CreateTeamData : JSONUtilityData
    {
        // name of the team
        [ExtendedDataMember("name")]
        public string teamName;

        // avatar ID
        [ExtendedDataMember("aid")]
        public int avatarId;

        // description of the team
        [ExtendedDataMember("d")]
        public string description;

        //0 – Open - доступна для вступления
        //1 – RequestOnly - требуется одобрение со стороны лидера (Capitan)
        [ExtendedDataMember("tt")]
        public int teamType;

        // required level to JOIN (not to create!)
        [ExtendedDataMember("ml")]
        public int minMatch3Level;
    }
}
