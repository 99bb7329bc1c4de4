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
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (typeof(TextAsset).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Object))
            {
                TextAsset text = LoadText(path);
                if (text != null || systemTypeInstance != typeof(Object)) return text;
            }
            // Any GameObject path gives a blank placeholder prefab here, cached per path, whereas
            // Unity returns null when no asset exists at that path.
            if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
                return Cached("prefab:" + path, () => Placeholders.NewPrefab(LastPart(path)));
            // Any Sprite path also gives a new placeholder named after the last path part, where
            // Unity returns null for a missing asset.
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
        internal static void ClearCache() { _cache.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        internal TextAsset(byte[] bytes) { _bytes = bytes; }
        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    public class Texture : Object { }

    public sealed class Sprite : Object
    {
        internal Sprite(string path) { name = Resources.LastPart(path); }
    }

    public enum RenderTextureFormat { Default = 7 }
    public enum RenderTextureReadWrite { Default = 0 }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// All arguments are ignored in this stub, while Unity's RenderTexture keeps its width,
        /// height, depth and format.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) { }
    }

    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public int cullingMask = -1;
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float _alpha = 1f;
        public bool blocksRaycasts = true;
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
