// Stand-in for Unity's engine core (UnityEngine): objects, hierarchy and components, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }

    public class Object
    {
        public string name { get; set; } = "";
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
        /// <summary>
        /// The worldStays argument is ignored here and the copy is always parented with false;
        /// Unity honours it, keeping the world position when it is true.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldStays) where T : Object
        {
            if (original is GameObject go) return Clone(go, parent) as T;
            if (original is Component c)
            {
                var root = Clone(c.gameObject, parent);
                int i = c.gameObject.components.IndexOf(c);
                return root.components[i] as T;
            }
            // Anything that is neither a GameObject nor a Component comes back as the same
            // instance, while Unity returns a new copy.
            return original;
        }

        static GameObject Clone(GameObject src, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var pairs = new List<(Component, Component)>();
            var copy = CloneTree(src, map, pairs);
            copy.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            copy.transform.SetParent(parent, false);
            foreach (var (_, to) in pairs) Placeholders.Fill(to);
            copy.Live();
            return copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, true);
            go.selfActive = src.selfActive;
            map[src] = go;
            foreach (var c in src.components)
            {
                Component nc;
                if (c is Transform t) { nc = go.transform; go.transform.CopyFrom(t); }
                else
                {
                    nc = (Component)Activator.CreateInstance(c.GetType(), true);
                    nc.gameObject = go;
                    go.components.Add(nc);
                    pairs.Add((c, nc));
                }
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map, pairs).transform.SetParent(go.transform, false);
            return go;
        }

        /// <summary>Copies what Unity would serialize: public and [SerializeField] fields, and the stand-ins' own state.</summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool ours = t.Assembly == typeof(Object).Assembly;
                    if (ours ? f.FieldType.Name.StartsWith("UnityEvent") || f.FieldType.Name.EndsWith("Event") || f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Object)
                        : !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly) continue;
                    var v = f.GetValue(from);
                    if (v is Object && map.TryGetValue(v, out var nv)) v = nv;
                    else if (v is IList list && !(v is Array) && f.FieldType.IsGenericType)
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in list) nl.Add(e != null && map.TryGetValue(e, out var ne) ? ne : e);
                        v = nl;
                    }
                    else if (v is Array arr)
                    {
                        var na = (Array)arr.Clone();
                        for (int i = 0; i < na.Length; i++) { var e = na.GetValue(i); if (e != null && map.TryGetValue(e, out var ne)) na.SetValue(ne, i); }
                        v = na;
                    }
                    else if (!ours && v != null && !(v is Object) && !f.FieldType.IsValueType && !(v is string)) continue;
                    f.SetValue(to, v);
                }
        }


        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0) { Engine.Later(t, () => Destroy(obj)); return; }
            Engine.pendingDestroy.Add(obj);
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var r in Engine.roots.ToList()) foreach (var g in r.Subtree()) { var c = g.Find<T>(); if (c != null) return c; }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        /// <summary>
        /// Each component keeps its own tag here, starting as null; in Unity, Component.tag reads
        /// and writes the tag of its GameObject.
        /// </summary>
        public string tag { get; set; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool all = false) { return gameObject.GetComponentsInChildren<T>(all); }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.Find<T>(); if (c != null) return c; }
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && gameObject.live)
                    mb.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }
}
