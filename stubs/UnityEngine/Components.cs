// Stand-in for Unity's built-in components and assets: Camera, Animator, AudioSource, SpriteRenderer,
// TextMesh, Texture2D, Sprite and Resources. They store what scripts write; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The Camera of the first active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject g in EngineLoop.roots)
                {
                    GameObject f = EngineLoop.FindTagged(g, "MainCamera");
                    if (!(f is null)) return f.GetComponent<Camera>();
                }
                return null;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public bool IsName(string name) { return false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> triggers = new Dictionary<string, int>();

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name)
        {
            triggers.TryGetValue(name, out int n);
            triggers[name] = n + 1;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bools.TryGetValue(name, out bool v);
            return v;
        }

        // No clips are played, so no named state is ever current.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture is null ? "" : texture.name };
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Keeps the object as an asset under path: out of the scene, active, inert, kept across loads.
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject g)
            {
                Transform t = g.transform;
                if (t._parent is null) EngineLoop.roots.Remove(g);
                else t._parent.children.Remove(t);
                t._parent = null;
                g.isAsset = true;
                g.activeSelf_ = true;
                EngineLoop.SyncTree(g, false);
            }
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        // The registered asset, else a blank 1x1 texture when a texture is asked for.
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object o) && o.IsAlive && o is T t) return t;
            if (typeof(T).IsAssignableFrom(typeof(Texture2D))) return (T)(Object)new Texture2D(1, 1) { name = path };
            return null;
        }
    }
}
