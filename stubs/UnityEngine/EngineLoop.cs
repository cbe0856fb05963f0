// Stand-in for the frame loop of Unity's player: life-cycle messages, Invoke, coroutines, deferred
// Destroy, Instantiate's deep copy and scene loads. The host steps it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        internal double due;
        internal int frame;
        internal bool dead;
    }

    public class AsyncOperation : YieldInstruction { }

    public static class EngineLoop
    {
        public static float FrameTime = 0.1f;

        public static int ExceptionCount { get; private set; }

        internal sealed class ScriptInfo
        {
            public MethodInfo awake, onEnable, onDisable, start, update;
        }

        sealed class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        const double Eps = 1e-4;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<Type, ScriptInfo> infos = new Dictionary<Type, ScriptInfo>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static List<Component> built;
        static double now;
        static int frame;

        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            now += dt;
            frame++;
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started || !b.awoken || !b.enabledSelf || !b.IsAlive || !b.go.ActiveIH) continue;
                b.started = true;
                if (b.info.start != null) Call(b, b.info.start, null);
            }
            n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.started || b.info.update == null || !b.enabledSelf || !b.IsAlive || !b.go.ActiveIH) continue;
                if (b.updateCall == null) b.updateCall = (Action)Delegate.CreateDelegate(typeof(Action), b, b.info.update);
                try { b.updateCall(); }
                catch (Exception e) { Report(e, b, "Update"); }
            }
            RunInvokes();
            RunRoutines();
            DG.Tweening.DOTween.Advance(dt);
            ApplyDestroys();
            if (SceneManager.pending != null) LoadNow();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step(FrameTime);
        }

        public static void Broadcast(string method, object arg)
        {
            foreach (GameObject g in roots.ToArray()) BroadcastTree(g, method, arg);
        }

        static void BroadcastTree(GameObject g, string method, object arg)
        {
            if (g.destroyed) return;
            foreach (Component c in g.components.ToArray())
                if (c.IsAlive) Send(c, method, arg);
            foreach (Transform t in g._transform.children.ToArray()) BroadcastTree(t.go, method, arg);
        }

        internal static void Report(Exception e, Component where, string method)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            ExceptionCount++;
            Console.Error.WriteLine("Exception in " + (where is null ? "" : where.GetType().Name + ".") + method + ": " + e);
        }

        // ---- messages ----

        internal static ScriptInfo Info(Type t)
        {
            if (!infos.TryGetValue(t, out ScriptInfo info))
            {
                // Only these five messages are found; LateUpdate, FixedUpdate and OnDestroy, which
                // Unity calls, never run here, not even on Destroy or a scene load.
                info = new ScriptInfo
                {
                    awake = Method(t, "Awake", 0), onEnable = Method(t, "OnEnable", 0), onDisable = Method(t, "OnDisable", 0),
                    start = Method(t, "Start", 0), update = Method(t, "Update", 0)
                };
                if (info.update != null && info.update.ReturnType != typeof(void)) info.update = null;
                infos[t] = info;
            }
            return info;
        }

        static MethodInfo[] Methods(Type t, string name)
        {
            if (!methods.TryGetValue((t, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
                    foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
                found = list.ToArray();
                methods[(t, name)] = found;
            }
            return found;
        }

        static MethodInfo Method(Type t, string name, int args)
        {
            foreach (MethodInfo m in Methods(t, name))
                if (m.GetParameters().Length == args) return m;
            return null;
        }

        static void Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(c, args);
                if (r is IEnumerator it && c is MonoBehaviour mb) StartRoutine(mb, it);
            }
            catch (Exception e) { Report(e, c, m.Name); }
        }

        internal static void Send(Component c, string method, object value)
        {
            MethodInfo[] ms = Methods(c.GetType(), method);
            if (ms.Length == 0) return;
            MethodInfo one = null, none = null;
            foreach (MethodInfo m in ms)
            {
                if (m.GetParameters().Length == 1) { if (one == null) one = m; }
                else if (none == null) none = m;
            }
            if (one != null && (value != null || none == null)) Call(c, one, new[] { value });
            else Call(c, none, null);
        }

        internal static void Register(Component c)
        {
            if (built != null) built.Add(c);
            if (!(c is MonoBehaviour mb)) return;
            mb.info = Info(c.GetType());
            if (mb.info.start != null || mb.info.update != null) behaviours.Add(mb);
        }

        internal static bool IsEngineComponent(Type t)
        {
            return t.Assembly == typeof(Component).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);
        }

        // Awake, OnEnable and OnDisable follow from: alive, active in hierarchy, enabled.
        internal static void Sync(MonoBehaviour b, bool forceOff)
        {
            if (built != null) return;
            bool act = !forceOff && b.IsAlive && b.go.ActiveIH;
            if (act && !b.awoken)
            {
                b.awoken = true;
                if (b.info.awake != null) Call(b, b.info.awake, null);
                act = b.IsAlive && b.go.ActiveIH;
            }
            if (b.wasActive && !act)
                foreach (Coroutine r in routines) if (ReferenceEquals(r.owner, b)) r.dead = true;
            b.wasActive = act;
            bool en = act && b.enabledSelf;
            if (en && !b.onEnabled)
            {
                b.onEnabled = true;
                if (b.info.onEnable != null) Call(b, b.info.onEnable, null);
            }
            else if (!en && b.onEnabled)
            {
                b.onEnabled = false;
                if (b.info.onDisable != null) Call(b, b.info.onDisable, null);
            }
        }

        internal static void SyncTree(GameObject g, bool forceOff)
        {
            if (built != null || g.destroyed) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) Sync(mb, forceOff);
            foreach (Transform t in g._transform.children.ToArray()) SyncTree(t.go, forceOff);
        }

        // ---- Invoke and coroutines ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Pending { owner = owner, method = method, due = now + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(p => p.owner == owner && p.method == method);
        }

        static void RunInvokes()
        {
            if (invokes.Count == 0) return;
            List<Pending> due = null;
            for (int i = 0; i < invokes.Count; i++)
            {
                Pending p = invokes[i];
                bool dead = !p.owner.IsAlive;
                if (!dead && p.due > now + Eps) continue;
                if (!dead) (due = due ?? new List<Pending>()).Add(p);
                invokes.RemoveAt(i--);
            }
            if (due == null) return;
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Pending p in due)
            {
                if (!p.owner.IsAlive) continue;
                MethodInfo m = Method(p.owner.GetType(), p.method, 0);
                if (m == null) Report(new MissingMethodException("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called."), p.owner, p.method);
                else Call(p.owner, m, null);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            Coroutine r = new Coroutine { owner = owner, it = it };
            if (it == null || !owner.IsAlive || !owner.go.ActiveIH) { r.dead = true; return r; }
            Resume(r);
            if (!r.dead) routines.Add(r);
            return r;
        }

        static void Resume(Coroutine r)
        {
            try
            {
                if (!r.it.MoveNext()) { r.dead = true; return; }
            }
            catch (Exception e) { r.dead = true; Report(e, r.owner, "coroutine"); return; }
            if (r.it.Current is WaitForSeconds w) { r.due = now + w.seconds; r.frame = 0; }
            else { r.due = 0; r.frame = frame + 1; }
        }

        static void RunRoutines()
        {
            int n = routines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine r = routines[i];
                if (r.dead) continue;
                if (!r.owner.IsAlive || !r.owner.go.ActiveIH) { r.dead = true; continue; }
                if (frame >= r.frame && now + Eps >= r.due) Resume(r);
            }
            routines.RemoveAll(r => r.dead);
        }

        // ---- Destroy ----

        internal static void QueueDestroy(Object obj)
        {
            toDestroy.Add(obj);
        }

        static void ApplyDestroys()
        {
            if (toDestroy.Count == 0) return;
            while (toDestroy.Count > 0)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            behaviours.RemoveAll(b => !b.IsAlive);
        }

        static void DestroyNow(Object o)
        {
            if (!o.IsAlive) return;
            if (o is GameObject g)
            {
                SyncTree(g, true);
                MarkDestroyed(g);
                Transform p = g._transform._parent;
                if (p is null) roots.Remove(g);
                else p.children.Remove(g._transform);
            }
            else if (o is Transform) Report(new InvalidOperationException("Destroying the transform component is not allowed."), null, "Destroy");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) Sync(mb, true);
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g._transform.children) MarkDestroyed(t.go);
        }

        // ---- scenes ----

        static void LoadNow()
        {
            string name = SceneManager.pending;
            SceneManager.pending = null;
            foreach (GameObject g in roots.ToArray()) SyncTree(g, true);
            foreach (GameObject g in roots) MarkDestroyed(g);
            roots.Clear();
            behaviours.RemoveAll(b => !b.IsAlive);
            SceneManager.activeName = name;
            List<Component> list = built = new List<Component>();
            try
            {
                if (SceneManager.builders.TryGetValue(name, out Action build)) build();
            }
            catch (Exception e) { Report(e, null, "scene builder '" + name + "'"); }
            finally { built = null; }
            foreach (Component c in list)
                if (c is MonoBehaviour mb && c.IsAlive) Sync(mb, false);
        }

        internal static GameObject FindAnywhere(string name, bool activeOnly)
        {
            foreach (GameObject g in roots)
            {
                GameObject f = FindIn(g, name, activeOnly);
                if (!(f is null)) return f;
            }
            return null;
        }

        static GameObject FindIn(GameObject g, string name, bool activeOnly)
        {
            if (g.destroyed || (activeOnly && !g.activeSelf_)) return null;
            if (g.name == name) return g;
            foreach (Transform t in g._transform.children)
            {
                GameObject f = FindIn(t.go, name, activeOnly);
                if (!(f is null)) return f;
            }
            return null;
        }

        internal static GameObject FindTagged(GameObject g, string tag)
        {
            if (g.destroyed || !g.activeSelf_) return null;
            if (g.tag == tag) return g;
            foreach (Transform t in g._transform.children)
            {
                GameObject f = FindTagged(t.go, tag);
                if (!(f is null)) return f;
            }
            return null;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            original.Check();
            GameObject src = original is GameObject sg ? sg : (original as Component)?.go;
            if (src is null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                foreach (FieldInfo f in Fields(original.GetType())) f.SetValue(copy, f.GetValue(original));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject root = CopyTree(src, null, map, pairs);
            for (int i = 0; i < pairs.Count; i += 2)
            {
                Component from = pairs[i], to = pairs[i + 1];
                foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
                if (from is Behaviour fb) ((Behaviour)to).enabledSelf = fb.enabledSelf;
                to.OnCloned();
            }
            root.name = src.name + "(Clone)";
            root._transform._localPosition = place ? position : src._transform.position;
            root._transform._localRotation = place ? rotation : src._transform.rotation;
            roots.Add(root);
            for (int i = 1; i < pairs.Count; i += 2) Register(pairs[i]);
            SyncTree(root, false);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject g = new GameObject(s.name, parent, false);
            g.activeSelf_ = s.activeSelf_;
            g.tag = s.tag;
            g.layer = s.layer;
            g._transform._localPosition = s._transform._localPosition;
            g._transform._localRotation = s._transform._localRotation;
            map[s] = g;
            map[s._transform] = g._transform;
            foreach (Component c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc;
                try { nc = (Component)Activator.CreateInstance(c.GetType(), true); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
                nc.go = g;
                g.components.Add(nc);
                map[c] = nc;
                pairs.Add(c);
                pairs.Add(nc);
            }
            foreach (Transform t in s._transform.children)
                if (!t.go.destroyed) CopyTree(t.go, g._transform, map, pairs);
            return g;
        }

        static FieldInfo[] Fields(Type t)
        {
            if (!fields.TryGetValue(t, out FieldInfo[] found))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(Object); k = k.BaseType)
                    foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly) list.Add(f);
                found = list.ToArray();
                fields[t] = found;
            }
            return found;
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out object r) ? r : o;
            if (v is Array a)
            {
                Array c = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < c.Length; i++) if (c.GetValue(i) is Object e && map.TryGetValue(e, out object r)) c.SetValue(r, i);
                return c;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList c = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) c.Add(e is Object eo && map.TryGetValue(eo, out object r) ? r : e);
                return c;
            }
            return v;
        }
    }
}
