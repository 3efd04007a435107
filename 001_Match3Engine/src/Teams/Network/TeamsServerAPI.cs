/*
 * Declares the server reply shapes and the typed post requests for team calls. Each request class
 * binds a payload type to a reply type through GameServerPostRequest, which fixes what is sent and
 * what is read back. The empty reply classes serve calls whose reply body is not read.
 * MyTeamResponse carries the full team, including coins and members, and is the reply both to
 * fetching the player's team and to a donation.
 */
using System;
using Assets.Scripts.Core.Data;
using GameDevWare.Serialization;
using Teams.Network;

namespace Teams.Network
{
    /// <summary>
    /// Same shape as ChatMessagesResponseData, but without the Serializable attribute.
    /// </summary>
    public class ChatMessagesResponse : JSONUtilityData
    {
        public ChatMessageResponseData[] messages;
        public long lastMessageTime;
    }

    public class MessageResponse : JSONUtilityData
    {
    }

    public class MessageEditResponse : JSONUtilityData
    {
    }

    public class MessageDeleteResponse : JSONUtilityData
    {
    }

    /// <summary>
    /// Full team reply. Creation analytics read teamType, teamId and minMatch3Level from it, and
    /// join analytics also read membersCount.
    /// </summary>
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<MyTeamResponse>))]
    public class MyTeamResponse : JSONUtilityData
    {
        [ExtendedDataMember("name")]
        public string teamName;

        [ExtendedDataMember("tid")]
        public int teamId = -1;

        [ExtendedDataMember("ce")]
        public int teamCreatorId;

        [ExtendedDataMember("aid")]
        public int avatarId;

        [ExtendedDataMember("d")]
        public string description;

        [ExtendedDataMember("lg")]
        public string teamLanguage;

        //0 – Open - доступна для вступления
        //1 – RequestOnly - требуется одобрение со стороны лидера (Capitan)
        [ExtendedDataMember("tt")]
        public int teamType;

        [ExtendedDataMember("ml")]
        public int minMatch3Level;

        [ExtendedDataMember("mc")]
        public int membersCount;

        [ExtendedDataMember("pw")]
        public int teamPower;

        [ExtendedDataMember("jr")]
        public JoinRequestResponseData[] joinRequests;

        [ExtendedDataMember("members")]
        public TeamMemberData[] teamMembers;

        // team coins amount
        [ExtendedDataMember("cn")]
        public int teamCoins;
    }

    public class TeamResponse : JSONUtilityData
    {
    }

    public class MemberResponse : JSONUtilityData
    {
    }

    [Serializable]
    public class CreateTeamRequest : GameServerPostRequest<CreateTeamData, TeamResponse>
    {
    }

    [Serializable]
    public class UpdateTeamRequest : GameServerPostRequest<UpdateTeamData, TeamResponse>
    {
    }

    /// <summary>
    /// A donation replies with the updated team.
    /// </summary>
    [Serializable]
    public class DonateTeamRequest : GameServerPostRequest<DonateData, MyTeamResponse>
    {
    }

    /// <summary>
    /// Fetching the player's team and leaving a team both send a plain string payload.
    /// </summary>
    [Serializable]
    public class MyTeamRequest : GameServerPostRequest<string, MyTeamResponse>
    {
    }

    [Serializable]
    public class ExitFromTeamRequest : GameServerPostRequest<string, TeamResponse>
    {
    }
}
