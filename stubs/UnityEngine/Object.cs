// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour (no rendering).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        private string _name = "";

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value; }

        /// <summary>
        /// RuntimeHelpers.GetHashCode can repeat for two live objects, so IDs here are not
        /// guaranteed unique; Unity gives each loaded object its own ID.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Uses the short type name, as in "Player (GameObject)"; Unity includes the namespace, as
        /// in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
        public override int GetHashCode() { return GetInstanceID(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        #region Instantiate / Destroy
        public static T Instantiate<T>(T original) where T : Object { return (T)Copy(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Copy(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Copy(original, null, false, position, rotation); }

        static Object Copy(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // 资源类对象（片段、图片）：浅拷贝
                Object c = (Object)original.MemberwiseClone();
                c._destroyed = false;
                return c;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = srcGo.CloneTree(map);
            // Unity appends "(Clone)" to copies of prefabs as well.
            if (!srcGo.isAsset) copy.name = srcGo.name + "(Clone)"; // 预制体的复制品保留原名
            if (parent != null) copy.transform.SetParentRaw(parent, worldStays);
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform)) Serialization.CopyFields(sc, pair.Value, map);
            // Transform 值与 GameObject 状态已在 CloneTree 中复制
            copy.Register();
            if (copy.activeInHierarchy) GameObject.ActivateTree(copy.transform);
            if (original is GameObject) return copy;
            return map[original];
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject._keep = true;
        }
        #endregion
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal RectTransform _transform;
        [SerializeField] internal bool _activeSelf = true;
        internal bool _keep;          // DontDestroyOnLoad
        internal bool _placeholder;   // 占位预制体及其复制品
        internal bool isAsset;        // 预制体模板，不在场景中
        internal bool _registered;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset, bool register = true)
        {
            this.name = name;
            isAsset = asset;
            _transform = new RectTransform();
            _transform._gameObject = this;
            _components.Add(_transform);
            if (register) Register();
        }

        internal void Register()
        {
            if (_registered) return;
            _registered = true;
            if (!isAsset) EngineLoop.AddObject(this);
            foreach (Transform c in _transform._children) c.gameObject.Register();
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || !_activeSelf) return false;
                Transform p = _transform._parent;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool before = activeInHierarchy;
            _activeSelf = value;
            bool after = activeInHierarchy;
            if (before == after) return;
            if (after) ActivateTree(_transform); else DeactivateFrom(_transform);
        }

        // 子树中由非激活变为激活的对象：Awake / OnEnable
        internal static void ActivateTree(Transform t)
        {
            GameObject go = t.gameObject;
            if (!go.activeInHierarchy) return;
            foreach (var c in go._components.ToArray()) c.OnBecameActive();
            foreach (var child in t._children.ToArray()) ActivateTree(child);
        }
        // t 刚变为非激活（自身或父级改变）：t 上和子树中此前激活的对象收到 OnDisable
        internal static void DeactivateFrom(Transform t)
        {
            foreach (var c in t.gameObject._components.ToArray()) c.OnBecameInactive();
            foreach (var child in t._children.ToArray()) DeactivateTree(child);
        }
        internal static void DeactivateTree(Transform t)
        {
            GameObject go = t.gameObject;
            if (!go._activeSelf) return; // 本身就未激活，此前已是非激活
            foreach (var c in go._components.ToArray()) c.OnBecameInactive();
            foreach (var child in t._children.ToArray()) DeactivateTree(child);
        }

        #region Components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponentRaw(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform)) _transform._isRect = true;
                return _transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            if (activeInHierarchy) c.OnBecameActive();
            return c;
        }

        internal Component GetComponentRaw(Type type)
        {
            foreach (var c in _components)
            {
                if (c._destroyed || !type.IsInstanceOfType(c)) continue;
                // 每个 transform 实为 RectTransform；非 UI 对象上不把它当 RectTransform 返回
                if (c is RectTransform r && !r._isRect && !type.IsAssignableFrom(typeof(Transform))) continue;
                return c;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            Component c = GetComponentRaw(type);
            // On a placeholder object a missing component is added here and returned; Unity's
            // GetComponent never adds a component and gives null.
            if (c == null && _placeholder && !_destroyed)
            {
                Type concrete = Placeholders.ConcreteType(type);
                if (concrete != null) { c = AddComponent(concrete); c.OnAddedToPlaceholder(); }
            }
            return c;
        }
        // 只查找，占位对象上也不补组件
        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)GetComponentRaw(typeof(T));
            return component != null;
        }
        #endregion

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, false, false);
            copy._activeSelf = _activeSelf; copy._placeholder = _placeholder;
            map[this] = copy;
            RectTransform srt = _transform, ct = copy._transform;
            ct._isRect = srt._isRect; ct.sizeDelta = srt.sizeDelta;
            ct._localPosition = _transform._localPosition; ct._localRotation = _transform._localRotation; ct._localScale = _transform._localScale;
            map[_transform] = ct;
            foreach (var c in _components)
            {
                if (c is Transform || c._destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc._gameObject = copy;
                copy._components.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in _transform._children)
            {
                GameObject cc = ch.gameObject.CloneTree(map);
                cc._transform._parent = ct;
                ct._children.Add(cc._transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject?._transform; } }
        internal override string GetName() { return _gameObject != null ? _gameObject.name : base.GetName(); }
        internal override void SetName(string value) { if (_gameObject != null) _gameObject.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public bool TryGetComponent<T>(out T component) { return _gameObject.TryGetComponent(out component); }

        // 占位对象补出组件后，接上该组件在 Unity 默认预制里的子对象
        internal virtual void OnAddedToPlaceholder() { }

        // 对象在层级中变为激活
        internal virtual void OnBecameActive()
        {
            if (_destroyed) return;
            if (!_awoken)
            {
                _awoken = true;
                EngineLoop.Track(this);
                Messages.Send(this, "Awake", null);
            }
            if (this is Behaviour b && b._enabled && !_destroyed && _gameObject.activeInHierarchy) b.DoEnable();
        }
        internal virtual void OnBecameInactive()
        {
            if (this is Behaviour b && b._enabled && _awoken) b.DoDisable();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool _enabled = true;
        internal bool _isEnabledNow;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_gameObject == null || !_awoken || !_gameObject.activeInHierarchy) return;
                if (value) DoEnable(); else DoDisable();
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }

        internal void DoEnable()
        {
            if (_isEnabledNow) return;
            _isEnabledNow = true;
            OnEnabledInternal();
            Messages.Send(this, "OnEnable", null);
        }
        internal void DoDisable()
        {
            if (!_isEnabledNow) return;
            _isEnabledNow = false;
            OnDisabledInternal();
            Messages.Send(this, "OnDisable", null);
        }
        internal virtual void OnEnabledInternal() { }
        internal virtual void OnDisabledInternal() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _started;
    }

    // 按名字找消息方法（可为私有），按类型缓存
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

        // 同名方法中取参数个数合适的：有参数要传时优先一个参数的，否则优先无参数的
        internal static MethodInfo Find(Type type, string name, bool withArg = false)
        {
            var key = (type, name + (withArg ? "/1" : "/0"));
            if (_cache.TryGetValue(key, out var m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && m == null; t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n > 1) continue;
                    if (m == null || n == (withArg ? 1 : 0)) m = mi;
                }
            }
            _cache[key] = m;
            return m;
        }

        // 调用消息；方法有一个参数时传 value（按类型尽量转换），异常记录后继续
        internal static bool Send(object target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, value != null);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { ConvertArg(value, ps[0].ParameterType) };
            // A message method that returns IEnumerator is only called here and its enumerator is
            // dropped; Unity runs a Start that returns IEnumerator as a coroutine.
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        static object ConvertArg(object value, Type t)
        {
            if (value == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(value)) return value;
            if (value is AnimationEvent ev && t == typeof(int)) return ev.intParameter;
            try { return Convert.ChangeType(value, t); } catch { return t.IsValueType ? Activator.CreateInstance(t) : null; }
        }
    }

#pragma warning disable SYSLIB0050 // 只读取 [Serializable]/[NonSerialized] 标记
    // 复制 Unity 会序列化的字段：public 或 [SerializeField]，引用指向复制树内的对象
    internal static class Serialization
    {
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            // Any struct counts as serializable here; in Unity a user-defined struct is serialized
            // only when it is marked [Serializable].
            if (t.IsValueType) return true;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Events.UnityEventBase) return Activator.CreateInstance(t, true); // 运行时监听不复制
            if (depth > 7) return null;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (v is IList list && t.IsGenericType)
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var item in list) r.Add(CopyValue(item, map, depth + 1));
                return r;
            }
            object n;
            try { n = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, n, map, depth + 1);
            return n;
        }
    }
}
