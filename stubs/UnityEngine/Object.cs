// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): a real hierarchy with Unity's fake-null, deferred Destroy and deep Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        internal virtual bool IsAlive { get { return !destroyed; } }

        internal void Check()
        {
            if (!IsAlive) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        public static implicit operator bool(Object o) { return !(o is null) && o.IsAlive; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || !a.IsAlive, bn = b is null || !b.IsAlive;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return IsAlive ? name + " (" + GetType().Name + ")" : "null"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)EngineLoop.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)EngineLoop.Clone(original, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (!(obj is null)) EngineLoop.QueueDestroy(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool activeSelf_ = true;
        internal bool isAsset;

        public string tag { get; set; }
        public int layer { get; set; }

        public GameObject(string name) : this(name, null) { }

        internal GameObject(string name, Transform parent, bool addRoot = true)
        {
            this.name = name;
            tag = "Untagged";
            _transform = new Transform();
            _transform.go = this;
            components.Add(_transform);
            if (!(parent is null))
            {
                _transform._parent = parent;
                parent.children.Add(_transform);
            }
            else if (addRoot) EngineLoop.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { Check(); return _transform; } }

        public bool activeSelf { get { return activeSelf_; } }


        internal bool ActiveIH
        {
            get
            {
                GameObject g = this;
                while (true)
                {
                    if (!g.activeSelf_ || g.destroyed) return false;
                    Transform p = g._transform._parent;
                    if (p is null) return !g.isAsset;
                    g = p.go;
                }
            }
        }

        public void SetActive(bool value)
        {
            Check();
            if (activeSelf_ == value) return;
            activeSelf_ = value;
            EngineLoop.SyncTree(this, false);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            if (parts.Length == 1 && !name.StartsWith("/"))
                return EngineLoop.FindAnywhere(parts[0], true) ?? EngineLoop.FindAnywhere(parts[0], false) ?? new GameObject(parts[0]);
            GameObject root = null;
            foreach (GameObject g in EngineLoop.roots)
                if (!g.destroyed && g.name == parts[0] && (root is null || (!root.activeSelf_ && g.activeSelf_))) root = g;
            // A missing root of a path is created here, where Unity returns null; the
            // Transform.Find below then also creates any missing children, so a path always yields
            // an object.
            if (root is null) root = new GameObject(parts[0]);
            return parts.Length == 1 ? root : root._transform.Find(string.Join("/", parts, 1, parts.Length - 1)).go;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Check();
            if (type == typeof(Transform)) return _transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            EngineLoop.Register(c);
            if (c is MonoBehaviour mb) EngineLoop.Sync(mb, false);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Check();
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // For types EngineLoop.IsEngineComponent accepts, a missing component is added and
            // returned here, while Unity's GetComponent returns null when none is attached.
            return EngineLoop.IsEngineComponent(type) ? AddComponent(type) : null;
        }

        public T[] GetComponents<T>()
        {
            Check();
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            Check();
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.ActiveIH) return;
            foreach (Component c in g.components)
                if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in g._transform.children)
                if (!child.go.destroyed) Collect(child.go, includeInactive, list);
        }

        public void SendMessage(string methodName, object value = null)
        {
            Check();
            foreach (Component c in components.ToArray())
                if (c.IsAlive) EngineLoop.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { Check(); return go; } }

        public Transform transform { get { Check(); return go._transform; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        internal override bool IsAlive { get { return !destroyed && !(go is null) && !go.destroyed; } }

        internal virtual void OnCloned() { }

        public T GetComponent<T>() { Check(); return go.GetComponent<T>(); }

        public Component GetComponent(Type type) { Check(); return go.GetComponent(type); }

        public T[] GetComponents<T>() { Check(); return go.GetComponents<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { Check(); return go.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, object value = null) { Check(); go.SendMessage(methodName, value); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }

        public Vector3 position
        {
            // Only parent positions are summed here, so parent rotation is ignored, unlike Unity,
            // which also applies each parent's rotation and scale.
            get { return _parent is null ? _localPosition : _parent.position + _localPosition; }
            set { _localPosition = _parent is null ? value : value - _parent.position; }
        }

        /// <summary>
        /// Reads and writes the local rotation only, while Unity's rotation is the world rotation
        /// combined through all parents.
        /// </summary>
        public Quaternion rotation { get { return _localRotation; } set { _localRotation = value; } }

        public Transform parent { get { return _parent; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            Check();
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in cur.children)
                    if (!c.go.destroyed && c.go.name == part) { next = c; break; }
                // A part with no matching child creates a new child GameObject here, so this never
                // returns null, unlike Unity, which returns null when no child matches.
                cur = next ?? new GameObject(part, cur)._transform;
            }
            return cur;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Check();
            if (ReferenceEquals(p, _parent)) return;
            Vector3 world = position;
            if (_parent is null) EngineLoop.roots.Remove(go);
            else _parent.children.Remove(this);
            _parent = p;
            if (p is null) { go.isAsset = false; EngineLoop.roots.Add(go); }
            else p.children.Add(this);
            // Only the world position is kept here; Unity also keeps the world rotation and scale
            // when worldPositionStays is true.
            if (worldPositionStays) position = world;
            EngineLoop.SyncTree(go, false);
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (this is MonoBehaviour mb) EngineLoop.Sync(mb, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started, wasActive;
        internal EngineLoop.ScriptInfo info;
        internal Action updateCall;

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvoke(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartRoutine(this, routine);
        }

        public static void print(object message)
        {
            // Writes straight to the console, where Unity's print goes through Debug.Log.
            Console.WriteLine(message);
        }
    }
}
