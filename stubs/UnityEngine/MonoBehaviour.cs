// Stand-in for Unity's engine core (UnityEngine): MonoBehaviour life cycle, coroutines, Time, Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, attached;
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();


        internal void Call(string method)
        {
            var key = (GetType(), method);
            if (!s_Methods.TryGetValue(key, out var m))
            {
                for (var t = GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_Methods[key] = m;
            }
            if (m == null) return;
            try { var r = m.Invoke(this, null); if (r is IEnumerator e) StartCoroutine(e); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        }

        internal void Attach()
        {
            if (attached) return;
            attached = true;
            Engine.behaviours.Add(this);
            if (gameObject.activeInHierarchy) Activate();
        }
        internal void Activate()
        {
            if (!attached || destroyed) return;
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabled && !destroyed) Call("OnEnable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, stack = { routine } };
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopCoroutine(Coroutine co) { if (co != null) co.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines) if (c.owner == this && c.stack.Contains(routine)) c.done = true; }
        public void Invoke(string method, float delay) { Engine.Later(delay, () => { if (this) Call(method); }); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float s) { seconds = s; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly List<IEnumerator> stack = new List<IEnumerator>();
        internal bool done;
        float m_WakeAt = -1;

        internal void Step()
        {
            if (done) return;
            if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
            if (m_WakeAt >= 0 && Time.time < m_WakeAt - 1e-4f) return;
            m_WakeAt = -1;
            if (Waiting) return;
            while (stack.Count > 0)
            {
                var top = stack[stack.Count - 1];
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); done = true; return; }
                if (!more) { stack.RemoveAt(stack.Count - 1); continue; }
                var y = top.Current;
                if (y is IEnumerator inner) { stack.Add(inner); continue; }
                if (y is WaitForSeconds w) m_WakeAt = Time.time + w.seconds;
                if (y is Coroutine other) { m_Wait = other; }
                // Any other yielded value, including null and WaitForEndOfFrame, resumes on the
                // next frame's step, whereas Unity resumes WaitForEndOfFrame later in the same
                // frame.
                return;
            }
            done = true;
        }
        Coroutine m_Wait;
        internal bool Waiting { get { if (m_Wait != null && !m_Wait.done) return true; m_Wait = null; return false; } }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Space, Escape, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
    }

    public static class Debug
    {
        public static void Log(object o) { Console.WriteLine(o); }
    }
}
