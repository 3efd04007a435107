// The setup that the tests of the game's start share: a data folder of their own, the scene roots as the
// player's scene table has them (the garden's GameController, and the match-3 scene's LevelLoadController
// for the classes that play levels), a start as the first scene makes it, and the reset after each test.
using System;
using System.IO;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public abstract class GameStartFixture : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        private readonly bool _match3Scene;

        private string _ownResources;

        private GameServerStandIn.StandInGameServer _gameServer;

        protected GameStartFixture(bool match3Scene = false)
        {
            _match3Scene = match3Scene;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
            // The engine's random numbers (the board's refills) start from the same seed in every test.
            UnityEngine.Random.InitState(1);
            // The level's type, promo type and number start as in a new process.
            LevelLoadController.Match3Type = Match3Type.Default;
            LevelLoadController.PromoType = null;
            LevelLoadController.CurrentLevel = 1;
            // No event's refill handler of an earlier test's level is left, as in a new process.
            SlotGenerator.GenerationHandler = null;
            if (match3Scene)
            {
                SessionAssistant.logic = null;
            }
            EngineHost.SceneStarter = StartScene;
            ForgetStore();
            ForgetEventHandlers();
        }

        public virtual void Dispose()
        {
            EngineHost.Reset();
            ForgetEventHandlers();
            EngineHost.SceneStarter = null;
            if (_match3Scene) SessionAssistant.logic = null;
            MainBootstrapper.IsInitialized = false;
            ForgetStore();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
            if (_gameServer != null)
            {
                _gameServer.Stop();
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
                Environment.SetEnvironmentVariable("GAME_SERVER_DAYS", null);
            }
            if (_ownResources == null) return;
            Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", null);
            if (Directory.Exists(_ownResources)) Directory.Delete(_ownResources, true);
        }

        // The game server's stand-in, on this machine, for the test: GAME_SERVER_URL points the game at it
        // until the test ends (a new one in place of the test's last). Its URL.
        protected string StartGameServer()
        {
            _gameServer?.Stop();
            _gameServer = new GameServerStandIn.StandInGameServer();
            string url = _gameServer.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
            return url;
        }

        // A resources folder of the test's own, for the files that the test ships beside the game's (each
        // of the game's entries is linked in it); GAME_RESOURCES_DIR points the game at it until the test ends.
        protected string OwnResources()
        {
            if (_ownResources != null) return _ownResources;
            _ownResources = Path.Combine(Path.GetTempPath(), "game-resources-" + Guid.NewGuid().ToString("N"));
            var top = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(top.FullName, "Game.csproj"))) top = top.Parent;
            Directory.CreateDirectory(_ownResources);
            foreach (string entry in Directory.GetFileSystemEntries(Path.Combine(top.FullName, "Resources")))
            {
                // A folder is made with links to its entries, so a test's file put in it stays the test's own.
                string link = Path.Combine(_ownResources, Path.GetFileName(entry));
                if (!Directory.Exists(entry)) File.CreateSymbolicLink(link, entry);
                else foreach (string inner in Directory.GetFileSystemEntries(entry))
                {
                    string innerLink = Path.Combine(Directory.CreateDirectory(link).FullName, Path.GetFileName(inner));
                    if (Directory.Exists(inner)) Directory.CreateSymbolicLink(innerLink, inner);
                    else File.CreateSymbolicLink(innerLink, inner);
                }
            }
            Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", _ownResources);
            return _ownResources;
        }

        // The payment system keeps the store that a start began in statics for the process's life; each
        // test is a new start of the game, whose store starts again.
        internal static void ForgetStore()
        {
            foreach (string field in new[] { "_mStoreController", "_mStoreExtensionProvider" })
            {
                typeof(MobileStorePaymentSystem).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            }
        }

        // The game's static event hub forgets its handlers (the events' level parts, the analytics'), as a
        // new process would (also the tests that start the game without this setup call it).
        internal static void ForgetEventHandlers()
        {
            typeof(EventManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        private bool StartScene(string scene)
        {
            if (scene == "GardenScene") new GameObject("GameController").AddComponent<GameController>();
            else if (scene == "Match3Scene" && _match3Scene) new GameObject("LevelLoadController").AddComponent<LevelLoadController>();
            else return false;
            return true;
        }

        // A start of the game as the player makes it: the first scene's object, then frames until the
        // load operations are done.
        protected static void StartGame(int frames = 60)
        {
            new GameObject("MainBootstrapper").AddComponent<MainBootstrapper>();
            for (int i = 0; i < frames && !MainBootstrapper.IsInitialized; i++) EngineHost.Frame();
        }

        // Frames, in real time too, until the condition holds (a server's answer comes on its own thread),
        // for at most 30 seconds; before each frame the answers to the HTTP requests made so far come in,
        // so the frames that pass before an answer don't hang on the machine's load.
        internal static void RunFramesUntil(Func<bool> condition)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < 30)
            {
                EngineHost.RunFor(EngineHost.FrameTime);
                System.Threading.Thread.Sleep(5);
            }
        }

        // The level in play lost: its moves run out and the out-of-moves window is closed; the try-again window.
        internal static UITryLevelAgainWindow RunOutOfMoves()
        {
            SessionAssistant.Instance.MovesCount = 0;
            RunFramesUntil(() => UIMainController.Instance.HasWindow("OutOfMoves") && UIMainController.Instance.GetWindow("OutOfMoves").IsWindowVisible());
            UIMainController.Instance.GetWindow<UIOutOfMovesWindow>("OutOfMoves").ButtonCloseAction();
            var window = UIMainController.Instance.GetWindow<UITryLevelAgainWindow>("TryLevelAgain");
            RunFramesUntil(() => window.IsWindowVisible());
            return window;
        }

        // The pointer pressed at one screen point, moved to another and let go, a frame each (a tap where
        // the two are one).
        internal static void Drag(Vector3 from, Vector3 to)
        {
            Input.HostPointer(Input.PointerAction.Down, from.x, from.y);
            EngineHost.Frame();
            Input.HostPointer(Input.PointerAction.Move, to.x, to.y);
            EngineHost.Frame();
            Input.HostPointer(Input.PointerAction.Up, to.x, to.y);
            EngineHost.Frame();
        }

        // A swipe from one slot of the board to another, at their screen points.
        internal static void Swipe(int x1, int y1, int x2, int y2)
        {
            FieldAssistant field = FieldAssistant.Instance;
            Drag(FieldCamera.WorldToScreenPoint(field.GetSlot(x1, y1).transform.position),
                FieldCamera.WorldToScreenPoint(field.GetSlot(x2, y2).transform.position));
        }

        // The dialogs' manager that the first scene registers.
        protected static IDialogManager Dialogs => ManagerLocator.Get<IDialogManager>();

        // The start with the day's bonus (which the game server's stand-in opens) closed and the server's list
        // of the events come: until the named object (an event's icon) is there.
        internal static void StartWithEvents(string icon)
        {
            StartGame();
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_DAILY_BONUS));
            Dialogs.GetDialogByName<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS).Close();
            RunFramesUntil(() => GameObject.Find(icon) != null);
        }

        // The level in play has its goals reached: the session collects each goal's pieces.
        internal static void ReachTheGoals()
        {
            foreach (CollectLevelLogic.CollectingProgressData goal in SessionAssistant.logic.Progress)
            {
                while (!goal.IsReached) SessionAssistant.logic.Collect(new CollectItemData { id = goal.id });
            }
        }

        // The start, then half a second in the garden.
        protected static void StartInGarden()
        {
            StartGame();
            Assert.True(MainBootstrapper.IsInitialized);
            EngineHost.RunFor(0.5f);
        }
    }
}
