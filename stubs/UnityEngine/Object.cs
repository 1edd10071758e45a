// Stand-in for the Unity engine (a host, not rebuilt): Object, GameObject, Component and Behaviour with their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        string objName = "";
        internal bool destroyed;
        public virtual string name { get => objName; set => objName = value ?? ""; }
        internal virtual bool Alive => !destroyed;
        internal static bool Dead(Object o) => o is null || !o.Alive;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other is null && Dead(this);
        public override int GetHashCode() => id;
        public static bool operator ==(Object x, Object y) { bool a = Dead(x), b = Dead(y); return a || b ? a && b : ReferenceEquals(x, y); }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !Dead(exists);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj)) return;
            if (t > 0) World.After(t, () => Destroy(obj)); else if (!World.pendingDestroy.Contains(obj)) World.pendingDestroy.Add(obj);
        }
        /// <summary>
        /// This does nothing in this stub, whereas Unity keeps the target's root object alive when
        /// another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        internal virtual Object CloneAsset() { var c = (Object)MemberwiseClone(); c.destroyed = false; return c; }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, enableSent, started;
        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner is null ? base.name : owner.name; set { if (owner is null) base.name = value; else owner.name = value; } }
        internal override bool Alive => !destroyed && owner is not null && !owner.destroyed;
        internal virtual bool EnabledFlag => true;
        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal override bool EnabledFlag => isEnabled;
        public bool isActiveAndEnabled => enableSent;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (Alive && awoken && owner.activeInHierarchy) { if (value) World.Enable(this); else World.Disable(this); }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isAsset;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)World.NewComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform), this);
            this.components.Add(transform);
            World.objects.Add(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, Transform t) { this.name = name; transform = t; t.owner = this; components.Add(t); World.objects.Add(this); }

        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                for (var g = this; ; g = g.transform.parent.owner)
                {
                    if (!g.active || g.destroyed) return false;
                    if (g.transform.parent is null) return !g.isAsset;
                }
            }
        }
        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            World.Transition(this, () => active = value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
            var c = World.NewComponent(type, this);
            components.Add(c);
            if (activeInHierarchy) World.Wake(c);
            return c;
        }
        void ReplaceTransform(Transform rt)
        {
            var old = transform;
            rt.owner = this; rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
            rt.parentT = old.parentT; rt.children.AddRange(old.children);
            foreach (var ch in rt.children) ch.parentT = rt;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            components[0] = rt; transform = rt; old.destroyed = true;
        }

        static bool Live(Component c) => !c.destroyed;
        public T GetComponent<T>() { foreach (var c in components) if (Live(c) && c is T t) return t; return default; }
        public Component GetComponent(Type type) => components.FirstOrDefault(c => Live(c) && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(Live).OfType<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in transform.children.ToArray())
                foreach (var g in ch.owner.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { foreach (var g in Tree(includeInactive)) { var c = g.GetComponent<T>(); if (c != null) return c; } return default; }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        IEnumerable<GameObject> Up(bool includeInactive) { for (var t = transform; t != null; t = t.parentT) if (includeInactive || t.owner.activeInHierarchy) yield return t.owner; }
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) { foreach (var g in Up(includeInactive)) { var c = g.GetComponent<T>(); if (c != null) return c; } return default; }

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            if (activeInHierarchy)
                foreach (var c in components.ToArray()) if (c.Alive && c is MonoBehaviour mb) found |= Messages.Send(mb, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var r in World.Roots()) if (r.name == parts[0] && r.activeInHierarchy)
                {
                    var t = r.transform.Find(parts[1]);
                    if (t != null && t.owner.activeInHierarchy) return t.owner;
                }
                return null;
            }
            foreach (var r in World.Roots()) foreach (var g in r.Tree(false)) if (g.name == name) return g;
            return null;
        }
    }
}
