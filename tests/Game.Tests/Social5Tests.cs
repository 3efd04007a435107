// Issue 16's jobs 5 and 8 as the start joins them: Sellador's analytics SDK, made by the first scene's
// start, creates its account at its server's stand-in (SELLADOR_URL) and then sends the events it held.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Social5Tests : GameStartFixture
    {
        private readonly List<string> _log = new List<string>();

        public Social5Tests()
        {
            Application.logMessageReceived += OnLog;
        }

        public override void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            Environment.SetEnvironmentVariable("SELLADOR_URL", null);
            Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
            base.Dispose();
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            lock (_log) _log.Add(condition);
        }

        // Job 5: the account is made at the start; the system info it held until then follows, and is taken.
        [Fact]
        public void SelladorCreatesItsAccountAtTheStartThenSendsTheEventItHeld()
        {
            var server = new SelladorServerStandIn.StandInSelladorServer();
            Environment.SetEnvironmentVariable("SELLADOR_URL", server.Start());
            try
            {
                StartGame();
                RunFramesUntil(() => _log.Contains("[JALDATOR] RESPONSE <<<--------- SystemInfo"));
                int response = _log.IndexOf("[JALDATOR] RESPONSE <<<--------- SystemInfo");
                Assert.Contains("[JALDATOR] access_token received", _log);
                Assert.Equal("[JALDATOR] {\"success\":true}", _log[response + 2]);
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
