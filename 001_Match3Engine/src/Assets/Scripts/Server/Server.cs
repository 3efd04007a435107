/*
 * The older client of the game server, for the calls whose answer is read as raw JSON: the
 * special offers, the advertising units and the daily challenges. Each posts through the game server's API with the
 * player's session and passes on whether the call succeeded and the text of the answer.
 * IgnoreServerSave and Cheat are the flags that the debug reset and cheat buttons set.
 */
using System;

namespace Assets.Scripts.Server
{
    public class Server : MonoSingleton<Server>
    {
        public bool IgnoreServerSave { get; set; }

        public bool Cheat { get; set; }

        public void GetSpecialOffers(Action<bool, string> callback)
        {
            Post(ConstantsNetwork.SPECIAL_OFFERS_WITH_SEGMENTS, callback);
        }

        public void GetAdvertising(Action<bool, string> callback)
        {
            Post(ConstantsNetwork.ADVERTISING, callback);
        }

        public void GetDailyChallenges(Action<bool, string> callback)
        {
            Post(ConstantsNetwork.DAILY_CHALLENGES, callback);
        }

        private void Post(string path, Action<bool, string> callback)
        {
            var request = new GameServerPostRequest
            {
                path = path,
                callback = response => callback(response.status == GameServerResponseStatus.Ok, response.responseString)
            };
            GameServerAPI.Instance.Post(request, GameServer.Instance.Account, GameServerAuthType.Session);
        }
    }
}
