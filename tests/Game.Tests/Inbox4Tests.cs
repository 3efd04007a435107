// Issue 16's jobs: the start against the game server's stand-in (every request of the start goes with
// its session), ...
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Inbox4Tests : GameStartFixture
    {
        private readonly GameServerStandIn.StandInGameServer _server = new GameServerStandIn.StandInGameServer();
        private readonly string _url;

        public Inbox4Tests()
        {
            _url = _server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", _url);
        }

        public override void Dispose()
        {
            _server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            base.Dispose();
        }

        private static void RunFramesUntil(Func<bool> condition)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < 30)
            {
                EngineHost.Frame();
                System.Threading.Thread.Sleep(5);
            }
        }

        // Job 9's mend: the garden (and its teams) comes before the login has answered; no request of
        // the start reaches the server without its session.
        [Fact]
        public void TheStartSendsNoRequestWithoutItsSession()
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                StartInGarden();
                RunFramesUntil(() => GameServer.Instance.Account.SessionId != null);
                EngineHost.RunFor(1f);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.NotNull(GameServer.Instance.Account.SessionId);
            Assert.DoesNotContain("invalid session", log.ToString());
        }
    }
}
