// Issue 16's jobs: the start against the game server's stand-in (every request of the start goes with
// its session) and the garden's teams button.
using System;
using System.IO;
using Assets.Scripts.Core;
using Teams;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class Inbox4Tests : GameStartFixture
    {
        private readonly string _url;

        public Inbox4Tests()
        {
            _url = StartGameServer();
        }

        // As the player's click: the object's pointer-click handlers.
        private static void Click(Component component)
        {
            var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerPress = component.gameObject };
            foreach (var handler in component.GetComponents<IPointerClickHandler>())
                handler.OnPointerClick(data);
        }

        private static bool IsOpened(string dialog)
        {
            var found = ManagerLocator.Get<IDialogManager>().GetDialog<BaseDialog>(dialog);
            return found != null && found.IsOpened;
        }

        // Job 9: the main window's teams button opens the teams' dialog that its code picks: the info
        // below the teams' level; once the player is in a team (made on the stand-in), the team's dialog.
        [Fact]
        public void TheTeamsButtonOpensTheDialogForThePlayersLevelAndTeam()
        {
            StartInGarden();
            RunFramesUntil(() => GameServer.Instance.Account.SessionId != null);
            var button = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").transform.Find("_teamsButton");
            TeamsControllerExtended teams = GameManager.Managers.TeamsController;
            MonoSingleton<StorageController>.Instance.Progress.Match3Level = teams.DefaultMinLevel - 1;
            Click(button);
            Assert.True(IsOpened(UIConstants.DIALOG_TEAM_INFO));

            MonoSingleton<StorageController>.Instance.Progress.Match3Level = teams.DefaultMinLevel;
            Click(button);
            RunFramesUntil(() => teams.MyTeamState != MyTeamState.Undefined);
            Assert.Equal(MyTeamState.NoTeam, teams.MyTeamState);
            teams.CreateTeam("Rose Garden", "roses", 1, TeamType.Open, 1);
            RunFramesUntil(() => teams.CurrentTeam != null);
            Click(button);
            Assert.True(IsOpened(UIConstants.DIALOG_TEAMS_TAB));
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
