// Stand-in for Unity's assets and persistence (UnityEngine): Resources with prefab files, Sprite,
// Material, Collider, ParticleSystem, PlayerPrefs and Application paths. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }
        public void SetTextureOffset(string n, Vector2 v) { mainTextureOffset = v; }
    }
    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
        public Material[] materials { get { return new[] { material }; } }
    }
    public class Collider : Component { }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never goes back to false in this stub, while in Unity it does once the system
        /// finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
    }
    public class Animator : Behaviour
    {
        public string state { get; private set; }
        public float normalizedTime { get; private set; }
        public void Play(string s, int layer = 0, float time = 0) { state = s; normalizedTime = time; }
    }

    public static class Application
    {
        /// <summary>
        /// Gives the program's base directory, where Unity gives the Assets folder in the editor or
        /// the player's data folder.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppContext.BaseDirectory, "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static event Action quitting;
        /// <summary>What the host calls when the player quits.</summary>
        public static void Quit() { quitting?.Invoke(); }
        internal static void ClearQuitting() { quitting = null; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null || s_Path != FilePath)
                {
                    s_Path = FilePath;
                    s_Values = File.Exists(s_Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_Path)) : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }
        static string s_Path;
        public static int GetInt(string key, int def = 0) { return Values.TryGetValue(key, out var v) ? int.Parse(v) : def; }
        /// <summary>
        /// SetInt and SetString write the file on every call, unlike Unity, which writes to disk on
        /// Save or on quit.
        /// </summary>
        public static void SetInt(string key, int v) { Values[key] = v.ToString(); Save(); }
        public static string GetString(string key, string def = "") { return Values.TryGetValue(key, out var v) ? v : def; }
        public static void SetString(string key, string v) { Values[key] = v; Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    /// <summary>Loads prefabs from the plain-text prefab files under the output's Resources folder.</summary>
    public static class Resources
    {
        static Dictionary<string, string> s_Files;
        static readonly Dictionary<string, GameObject> s_Loaded = new Dictionary<string, GameObject>();
        static readonly string[] s_Namespaces = { "UnityEngine", "UnityEngine.UI", "Spine.Unity", "Qarth", "SydaTia.Game", "" };

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        /// <summary>
        /// Keys by file name alone, so folders in the path are ignored. An unknown name gives an
        /// empty GameObject here, where Unity gives null. A Sprite request gives a new empty Sprite
        /// each time.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            var name = Path.GetFileNameWithoutExtension(path);
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (s_Loaded.TryGetValue(name, out var go)) return go;
            go = new GameObject(name, true);
            if (s_Files == null)
            {
                var dir = Path.Combine(Application.dataPath, "Resources");
                s_Files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.prefab", SearchOption.AllDirectories)
                    .ToDictionary(f => Path.GetFileNameWithoutExtension(f), f => f) : new Dictionary<string, string>();
            }
            if (s_Files.TryGetValue(name, out var file)) Build(go, File.ReadAllLines(file));
            s_Loaded[name] = go;
            return go;
        }

        static void Build(GameObject root, string[] lines)
        {
            foreach (var raw in lines)
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                if (colon < 0)
                {
                    var parts = line.Split('=');
                    SizeList(root, parts[0].Trim(), int.Parse(parts[1].Trim()));
                    continue;
                }
                var t = root.transform;
                var p = line.Substring(0, colon).Trim();
                if (p != ".") foreach (var i in p.Split('/')) t = t.GetChild(int.Parse(i));
                foreach (var word in line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    if (word == "inactive") t.gameObject.selfActive = false;
                    else t.gameObject.AddComponent(FindType(word) ?? throw new Exception("unknown component " + word));
                }
            }
        }

        static void SizeList(GameObject root, string field, int count)
        {
            foreach (var c in root.components)
            {
                var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) continue;
                var elem = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                for (int i = 0; i < count; i++) list.Add(Placeholders.Blank(elem, field + i, root.transform, c.GetType()));
                if (f.FieldType.IsArray) { var a = Array.CreateInstance(elem, count); list.CopyTo(a, 0); f.SetValue(c, a); }
                else f.SetValue(c, list);
                return;
            }
            throw new Exception("no list field " + field);
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var ns in s_Namespaces)
                {
                    var t = asm.GetType(ns.Length > 0 ? ns + "." + name : name);
                    if (t != null) return t;
                }
            return null;
        }
    }
}
