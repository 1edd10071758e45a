// Stand-in for the Unity engine (a host, not rebuilt): the scene state, message dispatch, frame loop and Instantiate's copier.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Holds the whole scene state in static lists and drives it one frame at a time. Frame waits
    /// up to dt on web requests and advances time and input. It runs posted and due delayed
    /// actions, then sends Start, repeating while new behaviours appear, up to 20 passes, and then
    /// Update. Next it steps coroutines, fires Invoke timers, sends LateUpdate, resumes
    /// end-of-frame coroutines and carries out queued destroys. Activation changes go through
    /// Transition, which compares each object's active-in-hierarchy state before and after and
    /// sends Awake/OnEnable or OnDisable to match. Messages finds callbacks by name on the game's
    /// own classes and caches them, and exceptions from callbacks are logged rather than thrown.
    /// Cloner copies an object tree and its serialized fields, remapping references that point
    /// inside the copy.
    /// </summary>
    internal static class World
    {
        internal sealed class Timer { public MonoBehaviour target; public string method; public float due, rate; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<(float due, Action act)> delayed = new List<(float, Action)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static List<Action> posted = new List<Action>();
        internal static string dataPath;
        static World() { EngineHost.Reset(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "engine-stand-in")); }
        internal static void Touch() { }

        internal static List<GameObject> Roots() => objects.Where(g => !g.destroyed && !g.isAsset && g.transform.parentT == null).ToList();
        internal static void After(float t, Action a) => delayed.Add((Time.time + t, a));

        internal static Component NewComponent(Type type, GameObject owner)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = owner;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Camera cam) cameras.Add(cam);
            return c;
        }

        internal static void Wake(Component c)
        {
            if (!c.Alive || !c.owner.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Safe(c.EngineAwake); if (c is MonoBehaviour mb) Messages.Send(mb, "Awake", null); }
            if (c.EnabledFlag && c.Alive && c.owner.activeInHierarchy) Enable(c);
        }
        internal static void Enable(Component c)
        {
            if (c.enableSent) return;
            c.enableSent = true; Safe(c.EngineEnable);
            if (c is MonoBehaviour mb) Messages.Send(mb, "OnEnable", null);
        }
        internal static void Disable(Component c)
        {
            if (!c.enableSent) return;
            c.enableSent = false; Safe(c.EngineDisable);
            if (c is MonoBehaviour mb) Messages.Send(mb, "OnDisable", null);
        }
        static void Sleep(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Disable(c);
            foreach (var co in coroutines.Where(co => co.owner.owner == g).ToList()) StopCo(co);
        }
        internal static void Transition(GameObject root, Action change)
        {
            var tree = root.Tree(true).ToList();
            var before = tree.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now && !before[i]) foreach (var c in tree[i].components.ToArray()) Wake(c);
                else if (!now && before[i]) Sleep(tree[i]);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            if (o is GameObject g)
            {
                var tree = g.Tree(true).ToList();
                foreach (var x in tree) foreach (var c in x.components.ToArray()) Finish(c);
                g.transform.parentT?.children.Remove(g.transform);
                foreach (var x in tree) { x.destroyed = true; foreach (var c in x.components) Drop(c); objects.Remove(x); }
            }
            else if (o is Component c) { Finish(c); Drop(c); c.owner?.components.Remove(c); }
            else o.destroyed = true;
        }
        static void Finish(Component c)
        {
            if (c.destroyed) return;
            Disable(c);
            if (c.awoken && c is MonoBehaviour mb) Messages.Send(mb, "OnDestroy", null);
        }
        static void Drop(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { behaviours.Remove(mb); timers.RemoveAll(t => t.target == mb); foreach (var co in coroutines) if (co.owner == mb) co.done = true; }
            if (c is Camera cam) cameras.Remove(cam);
        }

        internal static void Clear()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); cameras.Clear(); pendingDestroy.Clear(); coroutines.Clear();
            timers.Clear(); delayed.Clear(); resources.Clear(); posted.Clear();
        }

        internal static void Safe(Action a, Object context = null)
        {
            try { a(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, context); }
            catch (Exception e) { Debug.LogException(e, context); }
        }

        internal static void Step(Coroutine co)
        {
            try
            {
                while (!co.done)
                {
                    var top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        if (co.stack.Count == 0) co.done = true;
                        continue;
                    }
                    if (co.done) return;
                    var y = top.Current;
                    if (y is IEnumerator e && !(y is CustomYieldInstruction)) { co.stack.Push(e); continue; }
                    co.wait = y; co.waitFrame = Time.frameCount; co.waitInEnd = inEndPass;
                    if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                    return;
                }
            }
            catch (Exception e) { co.done = true; Debug.LogException(e, co.owner); }
        }
        internal static void StopCo(Coroutine co) => co.done = true;
        static bool inEndPass;
        static bool Ready(Coroutine co, bool end)
        {
            if (co.wait is WaitForEndOfFrame) return end && !(co.waitInEnd && co.waitFrame == Time.frameCount);
            if (end || Time.frameCount <= co.waitFrame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-4f;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }
        static void RunCoroutines(bool end)
        {
            inEndPass = end;
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner.Alive || !co.owner.owner.activeInHierarchy) { co.done = true; continue; }
                bool ready = false;
                try { ready = Ready(co, end); } catch (Exception e) { co.done = true; Debug.LogException(e, co.owner); }
                if (ready) Step(co);
            }
            inEndPass = false;
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Frame(float dt)
        {
            WWW.AwaitRequests(dt);
            Time.Advance(dt);
            Input.NextFrame();
            var p = posted; posted = new List<Action>();
            foreach (var a in p) Safe(a);
            foreach (var d in delayed.Where(d => d.due <= Time.time + 1e-4f).ToList()) { delayed.Remove(d); Safe(d.act); }
            for (int pass = 0; pass < 20; pass++)
            {
                bool any = false;
                foreach (var mb in behaviours.ToArray())
                    if (mb.Alive && mb.enableSent && !mb.started) { any = true; mb.started = true; Messages.Send(mb, "Start", null); }
                if (!any) break;
            }
            foreach (var mb in behaviours.ToArray())
            {
                if (!mb.Alive || !mb.enableSent) continue;
                if (!mb.started) { mb.started = true; Messages.Send(mb, "Start", null); }
                if (mb.Alive && mb.enableSent) Messages.Send(mb, "Update", null);
            }
            RunCoroutines(false);
            foreach (var t in timers.ToArray())
            {
                if (!timers.Contains(t) || Time.time + 1e-4f < t.due) continue;
                if (t.rate < 0) timers.Remove(t); else t.due += t.rate;
                if (!t.target.Alive) timers.Remove(t);
                else if (!Messages.Send(t.target, t.method, null))
                    Debug.LogError("Trying to Invoke method: " + t.target.GetType().Name + "." + t.method + " couldn't be called.");
            }
            foreach (var mb in behaviours.ToArray()) if (mb.Alive && mb.enableSent && mb.started) Messages.Send(mb, "LateUpdate", null);
            RunCoroutines(true);
            for (int pass = 0; pass < 20 && pendingDestroy.Count > 0; pass++)
            {
                var d = pendingDestroy.ToList(); pendingDestroy.Clear();
                foreach (var o in d) DestroyNow(o);
            }
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] All(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var ms)) return ms;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
            return cache[(type, name)] = list.ToArray();
        }
        internal static MethodInfo Find(Type type, string name, object arg)
        {
            var ms = All(type, name);
            bool Fits(MethodInfo m) { var p = m.GetParameters()[0].ParameterType; return arg == null ? !p.IsValueType || p.IsGenericType : p.IsInstanceOfType(arg); }
            if (arg != null) return ms.FirstOrDefault(m => m.GetParameters().Length == 1 && Fits(m)) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            return ms.FirstOrDefault(m => m.GetParameters().Length == 0) ?? ms.FirstOrDefault(m => Fits(m));
        }
        internal static bool Send(MonoBehaviour mb, string name, object arg)
        {
            var m = Find(mb.GetType(), name, arg);
            if (m == null) return false;
            World.Safe(() =>
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && mb.Alive && mb.owner.activeInHierarchy) mb.StartCoroutine(e);
            }, mb);
            return true;
        }
    }

    internal static class Cloner
    {
        static readonly object Skip = new object();
        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.owner;
            if (src is null) { var a = original.CloneAsset(); a.name = original.name + "(Clone)"; return a; }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(src, map);
            root.isAsset = true;
            root.name = src.name + "(Clone)";
            foreach (var pair in map.ToList()) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            Vector3 wp = src.transform.position; Quaternion wr = src.transform.rotation;
            World.Transition(root, () =>
            {
                root.isAsset = false;
                if (parent != null) { root.transform.parentT = parent; parent.children.Add(root.transform); }
            });
            if (parent != null && worldStays) { root.transform.position = wp; root.transform.rotation = wr; }
            return (Object)map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, (Transform)World.NewComponent(src.transform.GetType(), null)) { active = src.active };
            map[src] = g; map[src.transform] = g.transform;
            foreach (var c in src.components.Skip(1)) if (!c.destroyed) { var n = World.NewComponent(c.GetType(), g); g.components.Add(n); map[c] = n; }
            foreach (var ch in src.transform.children)
            {
                var cg = CopyTree(ch.owner, map);
                cg.transform.parentT = g.transform; g.transform.children.Add(cg.transform);
            }
            return g;
        }
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).isEnabled = b.isEnabled;
            for (var t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!stub && (f.IsInitOnly || !f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
                    var v = CopyValue(f.GetValue(src), map);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array arr)
            {
                var n = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                map[v] = n;
                for (int i = 0; i < arr.Length; i++) { var e = CopyValue(arr.GetValue(i), map); n.SetValue(e == Skip ? arr.GetValue(i) : e, i); }
                return n;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(type);
                map[v] = n;
                foreach (var e in (IList)v) { var c = CopyValue(e, map); n.Add(c == Skip ? e : c); }
                return n;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !(v is IDictionary))
            {
                var n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            return Skip;
        }
    }
}
