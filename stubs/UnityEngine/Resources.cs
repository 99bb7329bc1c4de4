// Stand-in for Unity's Resources and assets (TextAsset from files; prefabs and sprites are blank placeholders), Camera, RenderTexture, CanvasGroup.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (typeof(TextAsset).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Object))
            {
                TextAsset text = LoadText(path);
                if (text != null || systemTypeInstance != typeof(Object)) return text;
            }
            if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
                return Cached("prefab:" + path, () => Placeholders.NewPrefab(LastPart(path)));
            if (systemTypeInstance == typeof(Sprite))
                return Cached("sprite:" + path, () => new Sprite(path));
            return null;
        }

        static Object Cached(string key, Func<Object> make)
        {
            if (!_cache.TryGetValue(key, out Object o) || o == null) _cache[key] = o = make();
            return o;
        }

        // <输出目录>/Resources/<path>.<任意扩展名>
        static TextAsset LoadText(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) != file) continue;
                var asset = new TextAsset(File.ReadAllBytes(f));
                asset.name = file;
                return asset;
            }
            return null;
        }

        internal static string LastPart(string path)
        {
            int i = path.LastIndexOf('/');
            return i >= 0 ? path.Substring(i + 1) : path;
        }
        public static void UnloadUnusedAssets() { }
        internal static void ClearCache() { _cache.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { _bytes = bytes; }
        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }
        public byte[] bytes { get { return (byte[])_bytes.Clone(); } }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Sprite() { }
        internal Sprite(string path) { assetPath = path; name = Resources.LastPart(path); }
        /// <summary>Stand-in only: the Resources path the sprite was loaded from.</summary>
        public string assetPath { get; private set; }
        public Texture2D texture { get { return null; } }
        public Rect rect { get { return new Rect(0f, 0f, 0f, 0f); } }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, DefaultHDR = 9 }
    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTextureFormat format;
        public RenderTextureReadWrite readWrite;
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            this.width = width; this.height = height; this.depth = depth; this.format = format; this.readWrite = readWrite;
        }
        public bool Create() { return true; }
        public void Release() { }
    }

    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public int cullingMask = -1;
        public float fieldOfView = 60f;
        public float depth;
        public bool orthographic;
        public float orthographicSize = 5f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float _alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
        public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
    }

    // 占位预制体：Find 补子路径，GetComponent 补组件（DESIGN.md 规则 3）
    internal static class Placeholders
    {
        internal static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name, true);
            go._placeholder = true;
            go._transform._isRect = true;
            return go;
        }

        internal static Transform NewChild(Transform parent, string name)
        {
            GameObject p = parent.gameObject;
            var go = new GameObject(name, p.isAsset, false);
            go._placeholder = true;
            go._transform._isRect = true;
            go._transform._parent = parent;
            parent._children.Add(go._transform);
            if (p._registered) go.Register();
            return go._transform;
        }

        internal static Type ConcreteType(Type t)
        {
            if (t.IsInterface || !typeof(Component).IsAssignableFrom(t)) return null;
            if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
            if (!t.IsAbstract) return t;
            if (typeof(Graphic).IsAssignableFrom(t)) return typeof(Image);
            if (typeof(Collider).IsAssignableFrom(t)) return typeof(BoxCollider);
            return null;
        }
    }
}
