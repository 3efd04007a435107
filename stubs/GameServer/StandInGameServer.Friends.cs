// Stand-in for the game server's friends list (ifriends.list): a player logged in with Facebook has for
// friends the Facebook friends of the test user, as the Facebook stand-in keeps them (the GAME_FB_FRIENDS
// setting, "id:Name,id:Name"), each a player of the server with an account of its own (made when first
// listed, by its Facebook id); a player logged in with the device alone has none. The friends named in
// GAME_SERVER_GIFTS ("id,id", their Facebook ids) have sent a life to the player that first logs in with
// Facebook (a gift from their accounts, waiting among the friends' messages).
using System;
using System.Linq;

namespace GameServerStandIn
{
    public sealed partial class StandInGameServer
    {
        private object[] Friends(string authorization)
        {
            int player = PlayerOf(authorization);
            if (!_accounts.Any(a => a.Value == player && a.Key.StartsWith("Facebook "))) return Empty;
            return FbFriends().Select(f =>
            {
                string fbid = f[0].Trim();
                int id = FriendAccount(fbid);
                return (object)new { id = id, fbid = fbid, name = f.Length > 1 ? f[1].Trim() : fbid, aid = id.ToString() };
            }).ToArray();
        }

        private int FriendAccount(string fbid)
        {
            int id;
            if (!_accounts.TryGetValue("Facebook friend " + fbid, out id))
            {
                id = _accounts.Count + 1;
                _accounts.Add("Facebook friend " + fbid, id);
            }
            return id;
        }

        // The Facebook id of a friend's account (null for another account), and the friend's name in GAME_FB_FRIENDS.
        private string FriendFbid(int account)
        {
            return _accounts.Where(a => a.Value == account && a.Key.StartsWith("Facebook friend ")).Select(a => a.Key.Substring("Facebook friend ".Length)).FirstOrDefault();
        }

        private static string FriendName(string fbid)
        {
            return FbFriends().Where(f => f[0].Trim() == fbid).Select(f => f.Length > 1 ? f[1].Trim() : fbid).FirstOrDefault() ?? "";
        }

        // GAME_FB_FRIENDS' entries, each its id and (where given) its name.
        private static string[][] FbFriends()
        {
            return (Environment.GetEnvironmentVariable("GAME_FB_FRIENDS") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Split(new[] { ':' }, 2)).ToArray();
        }

        private void SendFriendsGifts(int player)
        {
            string gifts = Environment.GetEnvironmentVariable("GAME_SERVER_GIFTS") ?? "";
            foreach (string fbid in gifts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int from = FriendAccount(fbid.Trim());
                lock (_messages)
                {
                    _messages.Add(new Message { From = from, To = player, TypeId = 1, Amount = 1, Date = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
                }
            }
        }
    }
}
