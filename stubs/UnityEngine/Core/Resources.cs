// Stand-in for the Unity engine's Resources: loads from the project's Resources/ folder (the
// GAME_RESOURCES_DIR setting can point elsewhere). A TextAsset is the file itself; a ScriptableObject is
// JSON of its serialized fields (a string in place of an asset reference, alone or in a list, is that
// asset's path, whose file name is the asset's class where the field names only a base class, unless
// the file names its class in "m_Script", as the engine's asset file does); art and media are blank
// placeholders. Loaded assets are kept, so a path gives the same object each time.
// A prefab (a GameObject, or a component of one) is JSON of its object: {"components": {"Full.Type.Name":
// {serialized fields}}, "children": {"name": {the same}}, "click": "Method"}. The template is made once,
// outside the scene (no Awake runs on it); its components get the fields given and the placeholders for
// the rest (in a component's fields, a string names first an object of the prefab, by its path from the
// component's object, else an asset); "click" stands for the wiring of a button's On Click list in the
// prefab: the object's Button calls that method of the first component, on the object or above it, that
// has one (PrefabClick), with "clickArgument" as its one argument when given; "clickTarget" names instead
// the object, by its path from the button's parent, whose component's method is called (an On Click entry
// that points at another object of the prefab, such as a panel beside the button).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();
        private static readonly string[] TextExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };

        internal static string Root
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
                if (!string.IsNullOrEmpty(dir)) return dir;
                return DefaultRoot.Value;
            }
        }

        private static readonly Lazy<string> DefaultRoot = new Lazy<string>(() =>
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (File.Exists(Path.Combine(d.FullName, "Game.csproj")) && Directory.Exists(Path.Combine(d.FullName, "Resources")))
                        return Path.Combine(d.FullName, "Resources");
                }
            }
            return null;
        });

        private static string FindFile(string path, Type type)
        {
            string root = Root;
            if (root == null) return null;
            string full = Path.Combine(root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Path.GetFileName(full);
            var candidates = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == file || Path.GetFileName(f) == file).ToList();
            if (candidates.Count == 0) return null;
            bool wantsText = typeof(TextAsset).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type);
            return candidates.FirstOrDefault(f => TextExtensions.Contains(Path.GetExtension(f)) == wantsText) ?? candidates[0];
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // Kept by folder too: a test that points GAME_RESOURCES_DIR at a folder of its own reads its own files.
            string key = Root + "|" + systemTypeInstance.FullName + ":" + path;
            Object cached;
            if (Loaded.TryGetValue(key, out cached) && cached != null) return cached;
            var asset = LoadNew(path, systemTypeInstance);
            if (asset != null) Loaded[key] = asset;
            return asset;
        }

        private static Object LoadNew(string path, Type type)
        {
            string file = FindFile(path, type);
            string name = Path.GetFileName(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && file != null && TextExtensions.Contains(Path.GetExtension(file)))
            {
                var script = (JToken.Parse(File.ReadAllText(file)) as JObject)?["m_Script"];
                Type named = script != null ? Lifecycle.FindType((string)script) : null;
                if (named != null && type.IsAssignableFrom(named)) type = named;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                return file == null ? null : LoadScriptableObject(file, type, name);
            if (file != null && Path.GetExtension(file) == ".json" && type == typeof(GameObject))
                return LoadPrefab(file, name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                var prefab = Load(path, typeof(GameObject)) as GameObject;
                return prefab != null ? prefab.GetComponent(type) : null;
            }
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset)) && TextExtensions.Contains(Path.GetExtension(file)))
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
            if (type == typeof(Object) || type == typeof(TextAsset) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                return null;
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = name;
            return art;
        }

        private static ScriptableObject LoadScriptableObject(string file, Type type, string name)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            JsonConvert.PopulateObject(File.ReadAllText(file), so, AssetSettings);
            so.name = name;
            Lifecycle.Call(so, "Awake");
            Lifecycle.Call(so, "OnEnable");
            return so;
        }

        // A prefab's template: kept under an inactive holder that is not in the scene, so that it is active
        // itself (as are its copies) while none of its scripts wakes.
        private static GameObject LoadPrefab(string file, string name)
        {
            var json = JToken.Parse(File.ReadAllText(file)) as JObject;
            if (json == null || json["components"] == null) return null; // not a prefab
            var prefab = MakePrefabObject(json, name, TemplateHolder());
            return OutOfScene(prefab);
        }

        // A new start of the program (EngineHost.Reset) loads its assets again.
        internal static void Forget()
        {
            Loaded.Clear();
        }

        internal static Transform TemplateHolder()
        {
            return new GameObject("Prefabs", false, false).transform;
        }

        internal static GameObject OutOfScene(GameObject template)
        {
            foreach (var go in Subtree(template))
            {
                EngineHost.objects.Remove(go);
                foreach (var mb in go.components.OfType<MonoBehaviour>()) EngineHost.behaviours.Remove(mb);
            }
            return template;
        }

        private static GameObject MakePrefabObject(JObject json, string name, Transform parent)
        {
            var go = new GameObject(name, true, true);
            go.transform.LinkParent(parent);
            var added = new List<KeyValuePair<Component, JObject>>();
            foreach (var entry in (json["components"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                var type = Lifecycle.FindType(entry.Name);
                if (type == null) throw new InvalidOperationException("Prefab " + name + ": no component type " + entry.Name);
                foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                    foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                        if (t != null && !t.IsAbstract && !typeof(Transform).IsAssignableFrom(t) && go.GetComponent(t) == null)
                            added.Add(new KeyValuePair<Component, JObject>(Attach(go, t), null));
                added.Add(new KeyValuePair<Component, JObject>(Attach(go, type), entry.Value as JObject));
            }
            foreach (var child in (json["children"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                MakePrefabObject((JObject)child.Value, child.Name, go.transform);
            string click = (string)json["click"];
            JToken clickArgument = json["clickArgument"];
            string clickTarget = (string)json["clickTarget"];
            if (click != null && clickTarget != null)
            {
                var call = (PrefabClick)Attach(go, typeof(PrefabClick));
                call.targetPath = clickTarget;
                call.method = click;
            }
            else if (click != null)
            {
                // With "clickArgument", the On Click entry passes that value to a method of one parameter.
                Func<Type, MethodInfo> method = t => clickArgument == null ? t.GetMethod(click, Type.EmptyTypes)
                    : t.GetMethods().FirstOrDefault(m => m.Name == click && m.GetParameters().Length == 1);
                var target = go.GetComponentsInParent<Component>(true).FirstOrDefault(c => method(c.GetType()) != null);
                if (target == null) throw new InvalidOperationException("Prefab " + name + ": nothing has " + click);
                var call = (PrefabClick)Attach(go, typeof(PrefabClick));
                call.target = target;
                call.method = click;
                if (clickArgument != null) call.argument = clickArgument.ToObject(method(target.GetType()).GetParameters()[0].ParameterType);
            }

            // The fields given first, then the placeholders for those still empty.
            foreach (var pair in added)
            {
                if (pair.Value != null)
                {
                    // A prefab that a field loads reads its own fields in its own scope, then this one's goes on.
                    Transform outer = _prefabScope;
                    _prefabScope = pair.Key.transform;
                    try { JsonSerializer.Create(AssetSettings).Populate(pair.Value.CreateReader(), pair.Key); }
                    finally { _prefabScope = outer; }
                }
                Placeholders.Fill(pair.Key);
            }
            return go;
        }

        private static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            go.Attach(c);
            return c;
        }

        private static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Subtree(child.gameObject))
                    yield return g;
        }

        // The settings asset of a type that ships under Resources/ (a file named after the type), or null.
        internal static ScriptableObject AssetOfType(Type type)
        {
            string root = Root;
            if (root == null || !Directory.Exists(root)) return null;
            var file = Directory.GetFiles(root, type.Name + ".json", SearchOption.AllDirectories).FirstOrDefault();
            if (file == null) return null;
            string rel = Path.GetRelativePath(root, file);
            return Load(rel.Substring(0, rel.Length - ".json".Length), type) as ScriptableObject;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string root = Root;
            if (root == null) return new Object[0];
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(root, f))
                .Select(r => Path.Combine(Path.GetDirectoryName(r), Path.GetFileNameWithoutExtension(r)))
                .Distinct()
                .Select(p => Load(p, systemTypeInstance))
                .Where(o => o != null)
                .ToArray();
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest(Load(path, type));
            request.Finish();
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new ResourceRequest(null);
            op.Finish();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload) { }

        // While a prefab's component is read: its object, under which a reference may name an object of the prefab.
        [ThreadStatic] private static Transform _prefabScope;

        private static readonly JsonSerializerSettings AssetSettings = new JsonSerializerSettings
        {
            ContractResolver = new AssetContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        // Reads the fields that the engine serializes; a string stands for an asset under Resources/.
        private sealed class AssetContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                if (SerializedFields.IsFrameworkType(objectType) || SerializedFields.IsEngineType(objectType)) return base.GetSerializableMembers(objectType);
                return SerializedFields.GameFields(objectType).Cast<MemberInfo>().ToList();
            }

            // As the engine reads a serializable class of the game's that has no constructor without
            // arguments: made without running one, its fields then read.
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && !objectType.IsAbstract && contract.DefaultCreator == null && !SerializedFields.IsFrameworkType(objectType) && !SerializedFields.IsEngineType(objectType))
                {
                    contract.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                return contract;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                if (typeof(Object).IsAssignableFrom(p.PropertyType)) p.Converter = new AssetPathConverter();
                Type item = p.PropertyType.IsArray ? p.PropertyType.GetElementType()
                    : p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ? p.PropertyType.GetGenericArguments()[0] : null;
                if (item != null && typeof(Object).IsAssignableFrom(item)) p.ItemConverter = new AssetPathConverter();
                return p;
            }
        }

        private sealed class AssetPathConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType != JsonToken.String) return null;
                string path = (string)reader.Value;
                Transform inside = _prefabScope != null ? _prefabScope.Find(path) : null;
                if (inside != null)
                    return objectType == typeof(GameObject) ? inside.gameObject : (object)inside.GetComponent(objectType);
                return Load(path, NamedType(Path.GetFileName(path), objectType) ?? objectType);
            }

            // Where the field names only a base class (a settings asset of some kind), the asset's file
            // name is its class's name, as the engine keeps the asset's class with it.
            private static Type NamedType(string name, Type baseType)
            {
                if (baseType != typeof(ScriptableObject) && !baseType.IsAbstract) return null;
                return AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                    .FirstOrDefault(t => t.Name == name && baseType.IsAssignableFrom(t) && !t.IsAbstract);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteNull(); }
        }
    }

    // A button's On Click entry of a prefab: the object's Button calls the method of the target.
    internal sealed class PrefabClick : MonoBehaviour
    {
        internal Component target;
        internal string method;
        internal object argument;
        internal string targetPath;

        private void Awake()
        {
            var button = GetComponent<UI.Button>();
            if (button != null) button.onClick.AddListener(() => Lifecycle.CallByName(target != null ? target : Target(), method, argument));
        }

        // The component of the object at targetPath (from the button's parent) that has the method.
        private Component Target()
        {
            return transform.parent.Find(targetPath).GetComponents<Component>().First(c => c.GetType().GetMethod(method, Type.EmptyTypes) != null);
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly Object _asset;

        internal ResourceRequest(Object asset) { _asset = asset; }

        internal void Finish() { Complete(); }

        public Object asset { get { return _asset; } }
    }
}
