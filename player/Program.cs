// The stand-in for the Unity player: it does the host's part and nothing more. It creates the first
// scene's start object (MainBootstrapper, found by its type name as a scene names its scripts), creates
// the root object of each scene that the game loads, runs frames (30 a second of game time, in real time
// while no command waits; a wait runs its frames at once, each after the answers of this machine's servers
// to the requests made so far), and reads the commands click, mouse, type, make, wait, show and quit from
// standard input. At quit and at the end of the input the program goes to the background and ends, as on a device.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    public static class Program
    {
        private const string StartType = "MainBootstrapper";

        // The scenes of the build, in build order, and the game's class that starts each (its root object).
        private static readonly KeyValuePair<string, string>[] Scenes =
        {
            new KeyValuePair<string, string>("MainScene", StartType),
            new KeyValuePair<string, string>("GardenScene", "GameController"),
            new KeyValuePair<string, string>("Match3Scene", "Match3Engine.LevelLoadController"),
        };

        private static Assembly _game;

        public static int Main(string[] args)
        {
            _game = typeof(UnityEngine.Object).Assembly;
            try { _game = Assembly.Load("Game"); }
            catch (Exception e) { Console.WriteLine("player: the game's assembly is not there: " + e.Message); }
            // GAME_SERVER_URL=standin: the game server's stand-in runs in this process on a free loopback
            // port, and the game is pointed at it.
            if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == "standin")
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", new GameServerStandIn.StandInGameServer().Start());
            // BACKOFFICE_URL=standin: so do the back-office servers' (Dorbero ID and remote configs).
            if (Environment.GetEnvironmentVariable("BACKOFFICE_URL") == "standin")
                Environment.SetEnvironmentVariable("BACKOFFICE_URL", new BackOfficeServerStandIn.BackOfficeServer().Start());
            // BATTLE_SERVER_URL=standin: so does the PvP battle server's (a WebSocket server).
            if (Environment.GetEnvironmentVariable("BATTLE_SERVER_URL") == "standin")
                Environment.SetEnvironmentVariable("BATTLE_SERVER_URL", new BattleServerStandIn.StandInBattleServer().Start());
            // SELLADOR_URL=standin: so does Sellador's analytics server (its method path).
            if (Environment.GetEnvironmentVariable("SELLADOR_URL") == "standin")
                Environment.SetEnvironmentVariable("SELLADOR_URL", new SelladorServerStandIn.StandInSelladorServer().Start());
            EngineHost.BuildScenes.AddRange(Scenes.Select(s => s.Key));
            EngineHost.SceneStarter = StartScene;

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();

            Console.WriteLine("player: started");
            CreateRoot(StartType);
            var clock = Stopwatch.StartNew();
            double gameTime = 0;
            while (!Application.QuitRequested)
            {
                string command;
                if (lines.TryTake(out command))
                {
                    if (!Run(command.Trim())) break;
                    EngineHost.Frame();
                    gameTime = clock.Elapsed.TotalSeconds;
                    continue;
                }
                if (lines.IsCompleted) break;
                EngineHost.Frame();
                gameTime += EngineHost.FrameTime;
                double ahead = gameTime - clock.Elapsed.TotalSeconds;
                if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
                else gameTime = clock.Elapsed.TotalSeconds;
            }
            EngineHost.PauseAndQuit();
            Console.WriteLine("player: stopped");
            return 0;
        }

        private static bool StartScene(string scene)
        {
            var entry = Scenes.FirstOrDefault(s => s.Key == scene);
            if (entry.Key == null) return false;
            CreateRoot(entry.Value);
            Console.WriteLine("player: scene " + scene + " loaded");
            return true;
        }

        private static void CreateRoot(string typeName)
        {
            var type = _game.GetTypes().FirstOrDefault(t => t.FullName == typeName && typeof(Component).IsAssignableFrom(t));
            if (type == null)
            {
                Console.WriteLine("player: " + typeName + " is not in the build; the scene is empty");
                return;
            }
            new GameObject(typeName).AddComponent(type);
        }

        // Runs one command; false to stop.
        private static bool Run(string command)
        {
            if (command.Length == 0) return true;
            var parts = command.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "wait":
                    float seconds;
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Console.WriteLine("player: wait SECONDS");
                    else EngineHost.RunFor(seconds);
                    break;
                case "mouse":
                    Mouse(arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    break;
                case "click":
                    Click(arg);
                    break;
                case "type":
                    Type(arg);
                    break;
                case "show":
                    Show(arg);
                    break;
                case "make":
                    Make(arg);
                    break;
                default:
                    Console.WriteLine("player: unknown command '" + parts[0] + "' (click NAME, mouse down|move|up X Y, type NAME TEXT, make PREFAB, wait SECONDS, show [NAME], quit)");
                    break;
            }
            return true;
        }

        private static void Mouse(string[] a)
        {
            float x, y;
            Input.PointerAction action;
            if (a.Length != 3 || !Enum.TryParse(a[0], true, out action)
                || !float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                || !float.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                Console.WriteLine("player: mouse down|move|up X Y");
                return;
            }
            Input.HostPointer(action, x, y);
        }

        // The active object of that name or path; where several have it, the last in hierarchy order (on top).
        private static GameObject FindActive(string name)
        {
            var all = EngineHost.RootGameObjects().SelectMany(Subtree).Where(g => g.activeInHierarchy).ToList();
            return all.LastOrDefault(g => PathOf(g) == name || PathOf(g).EndsWith("/" + name, StringComparison.Ordinal));
        }

        private static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (var g in Subtree(child.gameObject))
                    yield return g;
        }

        private static string PathOf(GameObject go)
        {
            var t = go.transform;
            string path = go.name;
            for (var p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
            return path;
        }

        private static void Click(string name)
        {
            var go = FindActive(name);
            if (go == null)
            {
                Console.WriteLine("player: no active object '" + name + "'");
                return;
            }
            var handlers = go.GetComponents<IPointerClickHandler>()
                .Where(h => !(h is Behaviour) || ((Behaviour)h).isActiveAndEnabled).ToArray();
            if (handlers.Length == 0)
            {
                Console.WriteLine("player: nothing to click on '" + name + "'");
                return;
            }
            var data = new PointerEventData(EventSystem.current)
            {
                button = PointerEventData.InputButton.Left,
                position = new Vector2(Input.mousePosition.x, Input.mousePosition.y),
                clickCount = 1,
                pointerPress = go
            };
            foreach (var h in handlers) h.OnPointerClick(data);
        }

        // Puts the text into the input field of the object of that name or path, as typing it and leaving
        // the field would.
        private static void Type(string arg)
        {
            var parts = arg.Split(new[] { ' ' }, 2);
            var go = FindActive(parts[0]);
            string text = parts.Length > 1 ? parts[1] : "";
            var field = go == null ? null : go.GetComponent<UnityEngine.UI.InputField>();
            var tmpField = go == null ? null : go.GetComponent<TMPro.TMP_InputField>();
            if (field != null)
            {
                field.text = text;
                field.onEndEdit.Invoke(field.text);
            }
            else if (tmpField != null) tmpField.text = text;
            else Console.WriteLine("player: no active input field '" + parts[0] + "'");
        }

        // A copy of the prefab of Resources/ at the scene's root, named as the prefab, as a scene holds it.
        private static void Make(string path)
        {
            var prefab = Resources.Load<GameObject>(path);
            if (prefab == null) Console.WriteLine("player: no prefab '" + path + "' in Resources");
            else UnityEngine.Object.Instantiate(prefab).name = prefab.name;
        }

        private static void Show(string name)
        {
            IEnumerable<GameObject> roots;
            if (name.Length == 0) roots = EngineHost.RootGameObjects().Where(g => g.activeInHierarchy);
            else
            {
                var go = FindActive(name);
                if (go == null)
                {
                    Console.WriteLine("player: no active object '" + name + "'");
                    return;
                }
                roots = new[] { go };
            }
            foreach (var r in roots) Print(r, 0);
        }

        private static void Print(GameObject go, int depth)
        {
            var kinds = go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name).ToArray();
            string line = new string(' ', depth * 2) + go.name + (kinds.Length > 0 ? " (" + string.Join(", ", kinds) + ")" : "");
            foreach (var c in go.GetComponents<Component>())
            {
                var p = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0)
                    line += " \"" + p.GetValue(c) + "\"";
                // A piece of the game's world: its kind (id), and where the pointer reaches it on the screen.
                var id = c.GetType().GetProperty("id", BindingFlags.Instance | BindingFlags.Public);
                if (id != null && id.PropertyType == typeof(int) && id.GetIndexParameters().Length == 0)
                    line += " id=" + id.GetValue(c);
                if ((c is Collider || c is Collider2D) && Camera.main != null)
                {
                    var s = Camera.main.WorldToScreenPoint(go.transform.position);
                    line += " at " + Mathf.RoundToInt(s.x) + " " + Mathf.RoundToInt(s.y);
                }
            }
            Console.WriteLine(line);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Print(child.gameObject, depth + 1);
        }
    }
}
