// Stand-in for Unity's player loop: runs frames of a fixed step, and the player's tap/show/key helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 30f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(float at, Action act)> s_Later = new List<(float, Action)>();
        /// <summary>Runs after the coroutines each frame (the tween stand-in hangs here).</summary>
        public static event Action LateTick;
        /// <summary>The object that PATHs start from: the UI root.</summary>
        public static Transform uiRoot;
        public static Action<Exception> onError = e => Console.Error.WriteLine(e);

        internal static void Report(Exception e) { onError(e); }
        internal static void Later(float t, Action a) { s_Later.Add((Time.time + t, a)); }

        /// <summary>Everything that lives only while the engine runs, dropped when a host starts it again.</summary>
        public static event Action OnReset;

        /// <summary>Ends the running game: every object goes, time starts from 0.</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToList()) DestroyNow(r);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); pendingDestroy.Clear(); s_Later.Clear();
            Input.down.Clear();
            uiRoot = null;
            Time.time = Time.unscaledTime = 0; Time.frameCount = 0; Time.timeScale = 1;
            Application.ClearQuitting();
            OnReset?.Invoke();
        }

        public static void RunSeconds(float seconds) { Run((int)Math.Ceiling(seconds / Step - 1e-3)); }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            // Unity's deltaTime follows the real time each frame took, but here every frame lasts
            // exactly Step (1/30 s) times timeScale. So RunSeconds(1) runs ceil(30 - 0.001) = 30
            // frames and moves Time.time by 1 at a timeScale of 1.
            Time.deltaTime = Step * Time.timeScale;
            Time.unscaledDeltaTime = Step;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Step;
            Time.frameCount++;
            foreach (var b in behaviours.ToList())
            {
                if (b.destroyed || !b.awoken || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started) { b.started = true; b.Call("Start"); }
                if (!b.destroyed && b.enabled) b.Call("Update");
            }
            foreach (var co in coroutines.ToList()) co.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var l in s_Later.Where(l => l.at <= Time.time + 1e-4f).ToList()) { s_Later.Remove(l); l.act(); }
            LateTick?.Invoke();
            Input.down.Clear();
            foreach (var o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (var g in go.Subtree().ToList())
                    foreach (var c in g.components.ToList()) Gone(c, active);
                go.transform.SetParent(null, false);
                roots.Remove(go);
                foreach (var g in go.Subtree().ToList()) g.destroyed = true;
            }
            else if (o is Component c)
            {
                Gone(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Gone(Component c, bool active)
        {
            if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
            {
                if (active && mb.enabled) mb.Call("OnDisable");
                mb.Call("OnDestroy");
            }
            c.destroyed = true;
            if (c is MonoBehaviour b) behaviours.Remove(b);
        }

        public static void Key(string key)
        {
            if (Enum.TryParse(key, true, out KeyCode k)) Input.down.Add(k);
        }

        /// <summary>Finds an object by a PATH from the UI root: names joined by '/', '#n' picks the n-th of same-named siblings.</summary>
        public static Transform Find(string path)
        {
            var t = uiRoot;
            if (t == null || string.IsNullOrEmpty(path)) return t;
            foreach (var part in path.Split('/'))
            {
                var name = part; int n = 0;
                int hash = part.LastIndexOf('#');
                if (hash > 0 && int.TryParse(part.Substring(hash + 1), out n)) name = part.Substring(0, hash);
                t = t.children.Where(c => c.name == name && c.gameObject.activeInHierarchy).Skip(n).FirstOrDefault();
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>Clicks the Button or Toggle at PATH; returns what happened.</summary>
        public static string Tap(string path)
        {
            var t = Find(path);
            if (t == null) return "no active object at " + path;
            var button = t.gameObject.Find<UI.Button>();
            if (button != null)
            {
                if (!button.enabled || !button.interactable) return path + " is not interactable";
                button.onClick.Invoke();
                return "tapped " + path;
            }
            var toggle = t.gameObject.Find<UI.Toggle>();
            if (toggle != null)
            {
                if (!toggle.enabled || !toggle.interactable) return path + " is not interactable";
                toggle.isOn = !toggle.isOn;
                return "tapped " + path;
            }
            return path + " has no button";
        }

        /// <summary>Lists the active objects under PATH with their texts, as paths that Tap accepts.</summary>
        public static string Show(string path = null)
        {
            var t = Find(path);
            if (t == null) return "no active object at " + path;
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(path)) sb.AppendLine(Line(t, path));
            Walk(t, string.IsNullOrEmpty(path) ? "" : path, sb);
            return sb.ToString();
        }

        static void Walk(Transform t, string prefix, StringBuilder sb)
        {
            var seen = new Dictionary<string, int>();
            foreach (var c in t.children.Where(c => c.gameObject.activeInHierarchy).ToList())
            {
                seen.TryGetValue(c.name, out int n);
                seen[c.name] = n + 1;
                var p = (prefix.Length > 0 ? prefix + "/" : "") + c.name + (n > 0 ? "#" + n : "");
                sb.AppendLine(Line(c, p));
                Walk(c, p, sb);
            }
        }

        static string Line(Transform t, string path)
        {
            var text = t.gameObject.Find<UI.Text>();
            var button = t.gameObject.Find<UI.Button>();
            return path + (text != null && !string.IsNullOrEmpty(text.text) ? "  \"" + text.text + "\"" : "")
                + (button != null && button.enabled && button.interactable ? "  [button]" : "");
        }
    }
}
