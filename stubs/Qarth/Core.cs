// Stand-in for the Qarth framework's core: singletons, modules, the start process, Log, EventSystem, Timer.
// Written from the game's calls, not from any published framework.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public class TSingleton<T> where T : TSingleton<T>, new()
    {
        static T s_Instance;
        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new T();
                    Engine.OnReset += ResetInstance;
                    s_Instance.OnSingletonInit();
                }
                return s_Instance;
            }
        }
        public virtual void OnSingletonInit() { }
        static void ResetInstance() { s_Instance = null; Engine.OnReset -= ResetInstance; }
    }

    public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        static T s_Instance;
        public static T S
        {
            get
            {
                if (!s_Instance)
                {
                    s_Instance = UnityEngine.Object.FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                    s_Instance.OnSingletonInit();
                }
                return s_Instance;
            }
        }
        public virtual void OnSingletonInit() { }
    }

    public abstract class AbstractModule
    {
        public MonoBehaviour actor { get; internal set; }
        protected virtual void OnComAwake() { }
        internal void Awake(MonoBehaviour owner) { actor = owner; OnComAwake(); }
    }

    /// <summary>The module manager behind AddCom: the start object holds the modules.</summary>
    public abstract class AbstractModuleMgr<T> : TMonoSingleton<T> where T : AbstractModuleMgr<T>
    {
        readonly List<AbstractModule> m_Modules = new List<AbstractModule>();
        public C AddCom<C>() where C : AbstractModule, new()
        {
            var c = new C();
            m_Modules.Add(c);
            c.Awake(this);
            return c;
        }
        public C GetCom<C>() where C : AbstractModule { return m_Modules.Find(m => m is C) as C; }
    }

    public class InputModule : AbstractModule { }
    public class CommonResModule : AbstractModule { }

    public abstract class ExecuteNode
    {
        public bool isFinish;
        public virtual void OnBegin() { }
        public virtual void OnExecute() { }
    }

    /// <summary>Runs its nodes in order: OnBegin once, OnExecute each frame until isFinish, then the next.</summary>
    public abstract class AbstractStartProcess : AbstractModule
    {
        readonly List<ExecuteNode> m_Nodes = new List<ExecuteNode>();
        Action m_OnFinish;
        protected abstract void InitExechuteContainer();
        protected void Append(ExecuteNode node) { m_Nodes.Add(node); }
        public void SetFinishListener(Action onFinish) { m_OnFinish = onFinish; }
        protected override void OnComAwake() { InitExechuteContainer(); }
        public void StartProcess() { actor.StartCoroutine(Run()); }

        IEnumerator Run()
        {
            foreach (var node in m_Nodes)
            {
                node.OnBegin();
                while (!node.isFinish) { node.OnExecute(); if (!node.isFinish) yield return null; }
            }
            m_OnFinish?.Invoke();
        }
    }

    public static class Log
    {
        public static void i(object msg) { Console.WriteLine(msg); }
        public static void w(object msg) { Console.WriteLine("warning: " + msg); }
        public static void e(object msg) { Console.WriteLine("error: " + msg); }
    }

    public class EventSystem : TSingleton<EventSystem>
    {
        public delegate void OnEvent(int key, params object[] param);
        readonly Dictionary<int, List<OnEvent>> m_Listeners = new Dictionary<int, List<OnEvent>>();

        public bool Register<T>(T key, OnEvent fun) where T : IConvertible { return Register(Convert.ToInt32(key), fun); }
        public bool Register(int key, OnEvent fun)
        {
            if (!m_Listeners.TryGetValue(key, out var list)) m_Listeners[key] = list = new List<OnEvent>();
            if (list.Contains(fun)) return false;
            list.Add(fun);
            return true;
        }
        public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible { UnRegister(Convert.ToInt32(key), fun); }
        public void UnRegister(int key, OnEvent fun) { if (m_Listeners.TryGetValue(key, out var list)) list.Remove(fun); }
        public bool Send<T>(T key, params object[] param) where T : IConvertible { return Send(Convert.ToInt32(key), param); }
        public bool Send(int key, params object[] param)
        {
            if (!m_Listeners.TryGetValue(key, out var list) || list.Count == 0) return false;
            foreach (var f in list.ToArray()) f(key, param);
            return true;
        }
    }

    /// <summary>Calls back on scaled time: after a delay, repeated a count of times (-1: for ever).</summary>
    public class Timer : TMonoSingleton<Timer>
    {
        class Item { public int id, left; public float at, delay; public Action<int> call; }
        readonly List<Item> m_Items = new List<Item>();
        int m_NextId;

        public int Post2Scale(Action<int> callback, float delay, int repeat = 1)
        {
            var item = new Item { id = ++m_NextId, left = repeat, delay = delay, at = Time.time + delay, call = callback };
            m_Items.Add(item);
            return item.id;
        }
        public void Cancel(int id) { m_Items.RemoveAll(i => i.id == id); }

        void Update()
        {
            foreach (var item in m_Items.ToArray())
            {
                if (Time.time + 1e-4f < item.at || !m_Items.Contains(item)) continue;
                if (item.left > 0 && --item.left == 0) m_Items.Remove(item);
                item.at += item.delay;
                item.call(item.id);
            }
        }
    }

    public class RandomHelper
    {
        static System.Random s_Rng = new System.Random();
        public static int seed { set { s_Rng = new System.Random(value); UnityEngine.Random.InitState(value); } }
        public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)s_Rng.NextDouble() * (max - min); }
    }

    public class AppConfig : TSingleton<AppConfig>
    {
        public bool dumpToFile { get; private set; }
        public void InitAppConfig() { Log.i("AppConfig ready"); }
    }

    public class ResMgr : TMonoSingleton<ResMgr>
    {
        public void InitResMgr() { Log.i("ResMgr ready"); }
    }

    /// <summary>Loads prefabs and sprites by name through Resources.</summary>
    public class ResLoader
    {
        public static ResLoader Allocate(string name = null, object listener = null) { return new ResLoader(); }
        public UnityEngine.Object LoadSync(string name) { return Resources.Load(name); }
    }

    public class PoolObjectComponent : MonoBehaviour { }

    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        class Pool { public GameObject prefab; public int max; public Stack<GameObject> free = new Stack<GameObject>(); }
        readonly Dictionary<string, Pool> m_Pools = new Dictionary<string, Pool>();
        readonly Dictionary<GameObject, string> m_Owner = new Dictionary<GameObject, string>();

        public void AddPool(string name, GameObject prefab, int maxCount, int initCount)
        {
            if (m_Pools.ContainsKey(name)) return;
            m_Pools[name] = new Pool { prefab = prefab, max = maxCount };
        }
        public GameObject Allocate(string name)
        {
            if (!m_Pools.TryGetValue(name, out var pool)) { Log.e("no pool " + name); return null; }
            GameObject go = null;
            while (pool.free.Count > 0 && !go) go = pool.free.Pop();
            if (!go) { go = UnityEngine.Object.Instantiate(pool.prefab); go.name = name; m_Owner[go] = name; }
            go.SetActive(true);
            return go;
        }
        public void Recycle(string name, GameObject go) { Recycle(go); }
        public void Recycle(GameObject go)
        {
            if (!go) return;
            if (!m_Owner.TryGetValue(go, out var name) || m_Pools[name].free.Count >= m_Pools[name].max) { m_Owner.Remove(go); UnityEngine.Object.Destroy(go); return; }
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            m_Pools[name].free.Push(go);
        }
    }
}
