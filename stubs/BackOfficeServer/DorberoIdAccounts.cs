// Part of the back-office servers' stand-in: the Dorbero ID server's accounts, in memory. A device
// starts as a guest account; an e-mail and the code "sent" to it (the code is written to the console,
// no e-mail leaves) make it a registered account, or sign in to the one of that e-mail. A sign-in
// service's token stands for the service's user (Game Center: the player id of its signature): signed
// in with, it gives the account it is linked to, or a link token that the next e-mail sign-in links.
// Tokens stay valid until a sign-out drops them. A registered account's apps are those of the back
// office's catalogue (AddApplication) and those it signed in from: "on" where the account uses it.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackOfficeServerStandIn
{
    internal class DorberoIdAccounts
    {
        // The error codes of the SDK's DorberoIdConstants.
        private const int ERROR_INVALID_INPUT = 1;
        private const int ERROR_REQUEST_EXPIRED = 2;
        private const int ERROR_CODE_NOT_VALID = 3;
        private const int ERROR_FACEBOOK_TOKEN_IS_NOT_VALID = 6;
        private const int ERROR_INVALID_OR_EXPIRED_TOKEN = 7;
        private const int ERROR_ANOTHER_SERVICE_ACCOUNT_LINKED = 8;
        private const int ERROR_SERVICE_ACCOUNT_ALREADY_LINKED_TO_ANOTHER_USER = 9;
        private const int ERROR_APPLE_TOKEN_IS_NOT_VALID = 10;
        private const int ERROR_GOOGLE_TOKEN_IS_NOT_VALID = 20;

        private readonly Dictionary<long, Account> _accounts = new Dictionary<long, Account>();
        private readonly Dictionary<string, Account> _tokens = new Dictionary<string, Account>();
        private readonly Dictionary<string, CodeRequest> _codeRequests = new Dictionary<string, CodeRequest>();
        private readonly Dictionary<string, JObject> _linkTokens = new Dictionary<string, JObject>();
        private readonly SortedDictionary<short, JObject> _applications = new SortedDictionary<short, JObject>();
        private readonly Random _random = new Random();
        private long _lastAccountId;
        private long _lastLinkId;

        public void AddApplication(short id, string title, string platformId)
        {
            _applications[id] = new JObject { ["id"] = id, ["title"] = title, ["platformId"] = platformId };
        }

        // The answer's data for a request to path (/v1/...), or null for a path the server doesn't have.
        public JToken Handle(string path, JObject request)
        {
            if (!path.StartsWith("/v1/")) return null;
            string name = path.Substring("/v1/".Length);
            switch (name)
            {
                case "init": return Init(request);
                case "auth": return Auth(request);
                case "code": return SubmitCode(request);
                case "me": return GetMyUser(request);
                case "logout": return LogOut(request);
                case "service-unlink": return Unlink(request);
            }

            bool isLink = name.EndsWith("-link");
            string type = ServiceType(isLink ? name.Substring(0, name.Length - "-link".Length) : name);
            if (type == null) return null;
            JObject identity = ServiceIdentity(type, request);
            return isLink ? AddLink(AccountOf(request), identity) : ServiceAuth(request, identity);
        }

        private JToken Init(JObject request)
        {
            string token = (string)request["tk"];
            Account account;
            if (token == null || !_tokens.TryGetValue(token, out account))
            {
                account = NewAccount();
                token = NewToken(account);
            }
            if (!account.registered)
                return new JObject { ["id"] = account.id, ["tk"] = token, ["on"] = false };

            account.apps.Add((short?)request["app"] ?? 0);
            return UserData(account, token, (bool?)request["f"] ?? false);
        }

        private JToken Auth(JObject request)
        {
            string email = (string)request["email"];
            string linkToken = (string)request["ltk"];
            if (string.IsNullOrEmpty(email) || !email.Contains("@"))
                throw new ClientErrorException(ERROR_INVALID_INPUT, "The e-mail is not valid");
            if (linkToken != null && !_linkTokens.ContainsKey(linkToken))
                throw new ClientErrorException(ERROR_INVALID_INPUT, "The link token is not valid");

            string requestId = NewSecret();
            var codeRequest = new CodeRequest
            {
                email = email,
                code = (uint)_random.Next(100000, 1000000),
                app = (short?)request["app"] ?? 0,
                guestToken = (string)request["tk"],
                linkToken = linkToken
            };
            _codeRequests[requestId] = codeRequest;
            Console.WriteLine("back-office server: the code for " + email + " is " + codeRequest.code + " (no e-mail is sent)");
            return new JObject { ["req"] = requestId };
        }

        private JToken SubmitCode(JObject request)
        {
            string requestId = (string)request["req"];
            CodeRequest codeRequest;
            if (requestId == null || !_codeRequests.TryGetValue(requestId, out codeRequest))
                throw new ClientErrorException(ERROR_REQUEST_EXPIRED, "The code request has expired");
            if ((uint?)request["code"] != codeRequest.code)
                throw new ClientErrorException(ERROR_CODE_NOT_VALID, "The code is not valid");
            _codeRequests.Remove(requestId);

            Account account = _accounts.Values.FirstOrDefault(a => a.registered && a.email == codeRequest.email);
            if (account == null)
            {
                Account guest;
                account = codeRequest.guestToken != null && _tokens.TryGetValue(codeRequest.guestToken, out guest) && !guest.registered
                    ? guest
                    : NewAccount();
                account.registered = true;
                account.email = codeRequest.email;
            }
            account.apps.Add(codeRequest.app);

            JObject identity;
            if (codeRequest.linkToken != null && _linkTokens.TryGetValue(codeRequest.linkToken, out identity))
            {
                _linkTokens.Remove(codeRequest.linkToken);
                AddLink(account, identity);
            }
            return UserData(account, NewToken(account), true);
        }

        private JToken GetMyUser(JObject request)
        {
            return UserData(AccountOf(request), (string)request["tk"], (bool?)request["f"] ?? false);
        }

        // Drops the token (or all of the account's, for all devices), gives a new one to sign in with
        // again later, and a new guest account for the device.
        private JToken LogOut(JObject request)
        {
            Account account = AccountOf(request);
            if ((bool?)request["all"] ?? false)
            {
                foreach (var token in _tokens.Where(t => t.Value == account).Select(t => t.Key).ToList())
                    _tokens.Remove(token);
            }
            else
            {
                _tokens.Remove((string)request["tk"]);
            }

            string recoveryToken = NewToken(account);
            Account guest = NewAccount();
            return new JObject { ["rtk"] = recoveryToken, ["id"] = guest.id, ["tk"] = NewToken(guest) };
        }

        private JToken Unlink(JObject request)
        {
            Account account = AccountOf(request);
            account.links.RemoveAll(l => (string)l["id"] == (string)request["id"] && (string)l["type"] == (string)request["type"]);
            return new JObject();
        }

        private JToken ServiceAuth(JObject request, JObject identity)
        {
            Account account = LinkOwner(identity);
            if (account == null)
            {
                string linkToken = NewSecret();
                _linkTokens[linkToken] = identity;
                return new JObject { ["ltk"] = linkToken };
            }

            account.apps.Add((short?)request["app"] ?? 0);
            return UserData(account, NewToken(account), true);
        }

        private JToken AddLink(Account account, JObject identity)
        {
            Account owner = LinkOwner(identity);
            if (owner != null && owner != account)
                throw new ClientErrorException(ERROR_SERVICE_ACCOUNT_ALREADY_LINKED_TO_ANOTHER_USER, "The service account is linked to another user");

            JObject link = account.links.FirstOrDefault(l => IsSameService(l, identity));
            if (link == null)
            {
                if (account.links.Any(l => (string)l["type"] == (string)identity["type"]))
                    throw new ClientErrorException(ERROR_ANOTHER_SERVICE_ACCOUNT_LINKED, "Another account of the service is linked");
                link = (JObject)identity.DeepClone();
                link["id"] = (++_lastLinkId).ToString();
                account.links.Add(link);
            }
            return link.DeepClone();
        }

        private JObject UserData(Account account, string token, bool full)
        {
            var data = new JObject { ["id"] = account.id, ["tk"] = token, ["on"] = account.registered };
            if (!full)
            {
                data["c"] = true;
                return data;
            }

            data["email"] = account.email;
            data["apps"] = new JArray(account.apps.Union(_applications.Keys).OrderBy(id => id).Select(id =>
            {
                JObject app;
                app = _applications.TryGetValue(id, out app)
                    ? (JObject)app.DeepClone()
                    : new JObject { ["id"] = id, ["title"] = "Application " + id, ["platformId"] = "" };
                app["on"] = account.apps.Contains(id);
                return app;
            }));
            data["links"] = new JArray(account.links.Select(l => l.DeepClone()));
            data["c"] = false;
            return data;
        }

        private Account AccountOf(JObject request)
        {
            string token = (string)request["tk"];
            Account account;
            if (token == null || !_tokens.TryGetValue(token, out account))
                throw new ClientErrorException(ERROR_INVALID_OR_EXPIRED_TOKEN, "The token is not valid or has expired");
            return account;
        }

        private Account LinkOwner(JObject identity)
        {
            return _accounts.Values.FirstOrDefault(a => a.links.Any(l => IsSameService(l, identity)));
        }

        private static bool IsSameService(JObject link, JObject identity)
        {
            return (string)link["type"] == (string)identity["type"] && (string)link["iid"] == (string)identity["iid"];
        }

        private static string ServiceType(string route)
        {
            switch (route)
            {
                case "facebook": return "facebook";
                case "apple": return "appleid";
                case "google": return "google";
                case "googleplay": return "googleplay";
                case "gamecenter": return "gamecenter";
                default: return null;
            }
        }

        // The service's user that a request's token or signature stands for: {type, iid, name}.
        private static JObject ServiceIdentity(string type, JObject request)
        {
            string userId;
            string name;
            if (type == "gamecenter")
            {
                userId = (string)request["tid"]?["id"];
                name = (string)request["name"];
            }
            else
            {
                userId = (string)(type == "facebook" ? request["fb"] : request["code"]);
                name = userId;
            }

            if (string.IsNullOrEmpty(userId))
            {
                int code = type == "facebook" ? ERROR_FACEBOOK_TOKEN_IS_NOT_VALID
                    : type == "appleid" ? ERROR_APPLE_TOKEN_IS_NOT_VALID
                    : type == "gamecenter" ? ERROR_INVALID_INPUT
                    : ERROR_GOOGLE_TOKEN_IS_NOT_VALID;
                throw new ClientErrorException(code, "The " + type + " token is not valid");
            }
            return new JObject { ["type"] = type, ["name"] = name ?? userId, ["iid"] = userId };
        }

        private Account NewAccount()
        {
            var account = new Account { id = ++_lastAccountId };
            _accounts[account.id] = account;
            return account;
        }

        private string NewToken(Account account)
        {
            string token = NewSecret();
            _tokens[token] = account;
            return token;
        }

        private static string NewSecret()
        {
            return Guid.NewGuid().ToString("N");
        }

        private class Account
        {
            public long id;
            public bool registered;
            public string email;
            public readonly SortedSet<short> apps = new SortedSet<short>();
            public readonly List<JObject> links = new List<JObject>();
        }

        private class CodeRequest
        {
            public string email;
            public uint code;
            public short app;
            public string guestToken;
            public string linkToken;
        }
    }
}
