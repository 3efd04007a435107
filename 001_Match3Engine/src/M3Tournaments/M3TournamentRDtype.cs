/*
 * Request and response shapes for the tournament server calls. M3TournamentDTO is the
 * per-tournament state sent by the server and merged by M3Tournament.UpdateState. The other RD
 * types are post bodies for M3TournamentsGameServerInterface. Leaderboards arrive as
 * M3TournamentLeaderboard, each holding ranked entries.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

namespace M3Tournaments
{
    public class M3TournamentRD
    {
        public List<M3TournamentDTO> m3TournamentsData;
    }

    /// <summary>
    /// Serialized through ExtendedSaveItemSerializer, with each field stored under the short key
    /// given in its attribute and marked with the Temp option.
    /// </summary>
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<M3TournamentDTO>))]
    public class M3TournamentDTO
    {
        [ExtendedDataMember("id", null, DataMemberSerializationOptions.Temp, null)]
        public string m3TourId;
        [ExtendedDataMember("type", null, DataMemberSerializationOptions.Temp, null)]
        public M3TournamentType m3TourType;
        [ExtendedDataMember("st", null, DataMemberSerializationOptions.Temp, null)]
        public M3TournamentStatus status;
        [ExtendedDataMember("n", null, DataMemberSerializationOptions.Temp, null)]
        public int position;
        [ExtendedDataMember("s", null, DataMemberSerializationOptions.Temp, null)]
        public int score;
        [ExtendedDataMember("l", null, DataMemberSerializationOptions.Temp, null)]
        public int league;
        [ExtendedDataMember("k", null, DataMemberSerializationOptions.Temp, null)]
        public string leaderboardKey;
        /// <summary>
        /// Compared by UpdateState, where a changed value clears IsExpired.
        /// </summary>
        [ExtendedDataMember("et", null, DataMemberSerializationOptions.Temp, null)]
        public int endTime;
    }

    /// <summary>
    /// Posted by Finish to the tournament.finish path.
    /// </summary>
    public class M3TournamentFinishRD
    {
        public string id;
        public bool isJoinByScore;
    }

    /// <summary>
    /// Sent by GetTournamentsListV2, which always sets isJoinByScore to true.
    /// </summary>
    public class M3TournamentListV2RD
    {
        public bool isJoinByScore;
    }

    /// <summary>
    /// Posted by GetLeaderboardsData, which answers with a list of leaderboards.
    /// </summary>
    public class M3TournamentLeaderboardRD
    {
        public bool isAllUsers;
        public bool isJoinByScore;
        public string type;
        public string teamTableType;
    }

    /// <summary>
    /// Posted by GetLeaderboardData to fetch a single leaderboard by key.
    /// </summary>
    public class M3TournamentLeaderboardByKeyRD
    {
        public string key;
    }

    /// <summary>
    /// Posted by AddScoreData, which answers with updated tournament DTOs.
    /// </summary>
    public class TournamentMultiScoreRD
    {
        public List<M3Score> scores;
        public bool isJoinByScore;
    }

    public class M3Score
    {
        public string type;
        public int value;
        public int goal;
    }

    public class M3TournamentLeaderboard
    {
        public string id;
        public M3TournamentType type;
        public int totalCount;
        public List<M3TournamentLeaderboardDTO> list;
    }

    public class M3TournamentLeaderboardDTO
    {
        public int rank;
        public string id;
        public int aid;
        public int gid;
        public int score;
        public string name;
        public string fb;
        public bool mine;
        public int ts;
        public int tjd;
    }

    public class M3PostScoreDTO
    {
        public string prevScores;
        public int add;
    }

    public class M3PostScoreState
    {
        public bool status;
    }
}
