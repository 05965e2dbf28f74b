// Stand-in for Unity's engine core (UnityEngine): GameObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool live;
        public Transform transform { get; }
        public string tag { get; set; }
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { Live(); }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            // Every GameObject here gets a RectTransform, where Unity gives a plain new GameObject
            // a Transform and a RectTransform only to UI objects.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal void Live()
        {
            var wasLive = live;
            live = true;
            if (transform.parent == null && !Engine.roots.Contains(this)) Engine.roots.Add(this);
            foreach (var c in components.ToList()) if (c is MonoBehaviour mb && !wasLive) mb.Attach();
            foreach (var ch in transform.children.ToList()) ch.gameObject.Live();
        }

        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed) return;
            var before = Subtree().Where(g => g.activeInHierarchy).ToList();
            selfActive = value;
            if (!live) return;
            if (value) foreach (var g in Subtree()) { if (!before.Contains(g) && g.activeInHierarchy) g.Activated(); }
            else foreach (var g in before) g.Deactivated();
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var ch in transform.children.ToList()) foreach (var g in ch.gameObject.Subtree()) yield return g;
        }
        internal void Activated() { foreach (var c in components.ToList()) if (c is MonoBehaviour mb) mb.Activate(); }
        internal void Deactivated() { foreach (var c in components.ToList()) if (c is MonoBehaviour mb && mb.enabled && mb.awoken) mb.Call("OnDisable"); }

        internal T Find<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default; }

        /// <summary>
        /// When no live component of T is found and T is a concrete Component type, this stub adds
        /// one and returns it, unlike Unity, which returns null.
        /// </summary>
        public T GetComponent<T>()
        {
            var found = Find<T>();
            if (found != null || typeof(T).IsAbstract || typeof(T).IsInterface || !typeof(Component).IsAssignableFrom(typeof(T))) return found;
            return (T)(object)AddComponent(typeof(T));
        }
        /// <summary>
        /// This stub also adds a component of a concrete type that is missing, where Unity returns
        /// null.
        /// </summary>
        public Component GetComponent(Type t)
        {
            foreach (var c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
            return t.IsAbstract ? null : AddComponent(t);
        }
        /// <summary>
        /// This searches inactive objects too and falls back to GetComponent&lt;T&gt;, which may
        /// add a component, while Unity's default skips inactive objects and returns null.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            foreach (var g in Subtree()) { var c = g.Find<T>(); if (c != null) return c; }
            return GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>(bool all = false)
        {
            return Subtree().Where(g => all || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t)) return transform;
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            // Null public or [SerializeField] fields of the new component are filled with another
            // component on the same object or with blank child objects, sprites or materials. In
            // Unity, the object references of a component added at runtime stay empty.
            Placeholders.Fill(c);
            if (live && c is MonoBehaviour mb) mb.Attach();
            return c;
        }

        /// <summary>
        /// This matches the whole name only, while Unity treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.roots.SelectMany(r => r.Subtree()).FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
    }

    /// <summary>Blank stand-ins for what a scene or prefab would have held.</summary>
    static class Placeholders
    {
        static int depth;
        internal static void Fill(Component c)
        {
            if (depth > 2) return;
            depth++;
            try
            {
                for (var t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                        // The scenes point a component's m_Rect at its own transform, and a field at a component
                        // that its object already carries at that component.
                        var own = f.Name == "m_Rect" ? c.transform : typeof(Transform).IsAssignableFrom(f.FieldType) ? null
                            : c.gameObject.components.FirstOrDefault(o => o != c && f.FieldType.IsInstanceOfType(o));
                        if (own != null && f.FieldType.IsInstanceOfType(own)) { f.SetValue(c, own); continue; }
                        var v = Blank(f.FieldType, f.Name, c.transform, c.GetType());
                        if (v != null) f.SetValue(c, v);
                    }
            }
            finally { depth--; }
        }

        internal static object Blank(Type type, string name, Transform parent, Type owner)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type.IsAssignableFrom(owner)) return null;
                var go = new GameObject(name, true);
                go.transform.SetParent(parent, false);
                if (parent.gameObject.live) go.Live();
                return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
            }
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(Material)) return new Material { name = name };
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_Parent;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal void CopyFrom(Transform t) { localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale; }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_Parent != null) m_Parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            m_Parent = p;
            if (p != null) p.children.Add(this); else if (gameObject.live) Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            if (!gameObject.live) return;
            bool nowActive = gameObject.activeInHierarchy;
            if (nowActive && !wasActive) foreach (var g in gameObject.Subtree()) { if (g.activeInHierarchy) g.Activated(); }
            else if (!nowActive && wasActive) foreach (var g in gameObject.Subtree()) g.Deactivated();
        }

        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index past the end makes blank children, named by their index, until the index
        /// exists, unlike Unity, which throws for an out-of-range child.
        /// </summary>
        public Transform GetChild(int i)
        {
            while (children.Count <= i)
            {
                var go = new GameObject(children.Count.ToString(), true);
                go.transform.SetParent(this, false);
                if (gameObject.live) go.Live();
            }
            return children[i];
        }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/')) { t = t.children.FirstOrDefault(c => c.name == part); if (t == null) return null; }
            return t;
        }
        public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.children.IndexOf(this); }
        public void SetSiblingIndex(int i)
        {
            if (m_Parent == null) return;
            m_Parent.children.Remove(this);
            m_Parent.children.Insert(Math.Max(0, Math.Min(i, m_Parent.children.Count)), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, localPosition); }
            set
            {
                if (m_Parent == null) { localPosition = value; return; }
                var d = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
                var s = m_Parent.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
    }

    public class RectTransform : Transform { }
}
