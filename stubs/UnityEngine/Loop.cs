// Stand-in for Unity's player loop, Time and Input; EngineLoop is the stand-in's own driver for the host and tests.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Animation> _animations = new List<Animation>();
        static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<int, Action> _builders = new Dictionary<int, Action>();
        static readonly List<AsyncOperation> _loads = new List<AsyncOperation>();
        static int _pendingLoad = -1;
        static bool _inFrame;
        static double _fixedAcc;

        /// <summary>Debug.LogError texts and exceptions thrown by game messages, in order.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>Live root objects in creation order.</summary>
        public static List<GameObject> Roots
        {
            get { return _objects.Where(g => !g._destroyed && g._transform._parent == null).ToList(); }
        }

        /// <summary>The first live object at a path like "UICanvas/MainMenuDialog/Btn" (first part is a root name).</summary>
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (var root in Roots)
            {
                if (root.name != parts[0]) continue;
                if (parts.Length == 1) return root;
                Transform t = FindNoCreate(root.transform, parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }
        static Transform FindNoCreate(Transform cur, string path)
        {
            foreach (string step in path.Split('/'))
            {
                // "Name[n]" picks the n-th active child of that name (0 first), as a list shows them
                string part = step;
                int nth = -1;
                int open = step.IndexOf('[');
                if (open > 0 && step.EndsWith("]")) { part = step.Substring(0, open); nth = int.Parse(step.Substring(open + 1, step.Length - open - 2)); }
                Transform next = null;
                foreach (var c in cur._children)
                {
                    if (c._destroyed || c.name != part || (nth >= 0 && !c.gameObject.activeSelf)) continue;
                    if (nth <= 0) { next = c; break; }
                    nth--;
                }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        public static void Reset()
        {
            // OnDestroy 里新建的对象也一并销毁
            for (int i = 0; i < 5 && Roots.Count > 0; i++) foreach (var root in Roots) DestroyNow(root);
            foreach (var go in _objects) go._destroyed = true;
            _objects.Clear(); _behaviours.Clear(); _animations.Clear(); _destroyQueue.Clear();
            _builders.Clear(); _loads.Clear(); _pendingLoad = -1; _inFrame = false; _fixedAcc = 0;
            SceneManager._activeIndex = -1;
            Time.ResetClock();
            Input.ResetKeys();
            PlayerPrefs.ClearCache();
            Resources.ClearCache();
            EventSystem.ClearAll();
            AndroidJavaObject.Calls.Clear();
            Errors.Clear();
        }

        public static void RegisterScene(int index, Action build) { _builders[index] = build; }

        #region Frame
        public static void Frame(float dt = 1f / 60f)
        {
            _inFrame = true;
            try
            {
                // The dt passed to Frame is used as given, with no cap, so Frame(1f) runs 50
                // FixedUpdate calls at the default 0.02 s step; Unity clamps deltaTime to
                // Time.maximumDeltaTime.
                Time.Advance(dt);
                Input.BeginFrame();
                RunStarts();
                _fixedAcc += Time.deltaTime;
                while (_fixedAcc >= Time.fixedDeltaTime - 1e-6)
                {
                    _fixedAcc -= Time.fixedDeltaTime;
                    Time._inFixed = true;
                    Time._fixedTime += Time.fixedDeltaTime;
                    try { Call("FixedUpdate"); } finally { Time._inFixed = false; }
                }
                RunStarts();
                Call("Update");
                foreach (var a in _animations.ToArray())
                    if (!a._destroyed && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
                Call("LateUpdate");
                ProcessDestroys(false);
                ProcessLoads();
                _objects.RemoveAll(g => g._destroyed);
                _behaviours.RemoveAll(b => b._destroyed);
                _animations.RemoveAll(a => a._destroyed);
            }
            finally { _inFrame = false; }
        }

        /// <summary>Runs frames of 1/60 s until that much unscaled time has passed.</summary>
        public static void Wait(float seconds)
        {
            double end = Time._unscaledTime + seconds - 1e-6;
            while (Time._unscaledTime < end) Frame(1f / 60f);
        }

        static void RunStarts()
        {
            for (int round = 0; round < 20; round++)
            {
                var pending = _behaviours.Where(b => !b._started && !b._destroyed && b._isEnabledNow && b.gameObject.activeInHierarchy).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                {
                    if (b._started || b._destroyed || !b._isEnabledNow || !b.gameObject.activeInHierarchy) continue;
                    b._started = true;
                    Messages.Send(b, "Start", null);
                }
            }
        }

        static void Call(string message)
        {
            foreach (var b in _behaviours.ToArray())
            {
                if (b._destroyed || !b._started || !b._isEnabledNow || !b.gameObject.activeInHierarchy) continue;
                Messages.Send(b, message, null);
            }
        }
        #endregion

        #region Input, contacts, focus, clicks
        public static void PressKey(KeyCode key) { Input.Queue(key, true, true); }
        public static void HoldKey(KeyCode key) { Input.Queue(key, true, false); }
        public static void ReleaseKey(KeyCode key) { Input.Queue(key, false, false); }

        /// <summary>
        /// A physics contact: OnTriggerEnter(other's collider) to the scripts on `trigger`, and, as Unity does,
        /// OnTriggerEnter(trigger's collider) to the scripts on `other`. Nothing happens when either object is
        /// inactive. A missing collider is added.
        /// </summary>
        public static bool Touch(GameObject trigger, GameObject other)
        {
            // This fires whatever the colliders' isTrigger flags are and without any Rigidbody;
            // Unity sends OnTriggerEnter only when one collider is a trigger and one of the
            // objects has a Rigidbody.
            if (trigger == null || other == null || !trigger.activeInHierarchy || !other.activeInHierarchy) return false;
            Collider a = (Collider)trigger.GetComponentRaw(typeof(Collider)) ?? trigger.AddComponent<BoxCollider>();
            Collider b = (Collider)other.GetComponentRaw(typeof(Collider)) ?? other.AddComponent<BoxCollider>();
            foreach (var c in trigger._components.ToArray()) if (c is MonoBehaviour && !c._destroyed) Messages.Send(c, "OnTriggerEnter", b);
            foreach (var c in other._components.ToArray()) if (c is MonoBehaviour && !c._destroyed) Messages.Send(c, "OnTriggerEnter", a);
            return true;
        }

        /// <summary>OnApplicationFocus(hasFocus) to every enabled script on an active object.</summary>
        public static void Focus(bool hasFocus)
        {
            foreach (var b in _behaviours.ToArray())
                if (!b._destroyed && b._isEnabledNow && b.gameObject.activeInHierarchy) Messages.Send(b, "OnApplicationFocus", hasFocus);
        }

        /// <summary>A click as the EventSystem delivers it; false when Unity would ignore it.</summary>
        public static bool Click(GameObject go)
        {
            // Only the Button and any enclosing CanvasGroup are checked here; in Unity the click
            // must also hit a raycast-target Graphic that no other UI element covers.
            if (go == null || !go.activeInHierarchy) return false;
            var button = (Button)go.GetComponentRaw(typeof(Button));
            if (button == null || !button.enabled || !button.interactable) return false;
            for (Transform t = go.transform; t != null; t = t._parent)
            {
                var cg = (CanvasGroup)t.gameObject.GetComponentRaw(typeof(CanvasGroup));
                if (cg == null || !cg.enabled) continue;
                if (!cg.blocksRaycasts) return false;
            }
            try { button.Press(); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }
        #endregion

        #region Internals used by the stand-in
        internal static void AddObject(GameObject go) { _objects.Add(go); }
        internal static int RootIndex(GameObject go) { return Roots.IndexOf(go); }
        internal static void Track(Component c)
        {
            if (c is MonoBehaviour mb) _behaviours.Add(mb);
            else if (c is Animation an) _animations.Add(an);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : -1f));
        }
        static void ProcessDestroys(bool all)
        {
            var due = _destroyQueue.Where(p => all || p.Value < 0f || p.Value <= Time.time).ToList();
            foreach (var p in due) _destroyQueue.Remove(p);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) GameObject.DeactivateFrom(go._transform);
                MarkDestroyed(go._transform);
                if (go._transform._parent != null) go._transform._parent._children.Remove(go._transform);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is Behaviour bh && bh._isEnabledNow) bh.DoDisable();
                c._destroyed = true;
                if (c._awoken) Messages.Send(c, "OnDestroy", null);
                c.gameObject?._components.Remove(c);
            }
            else obj._destroyed = true;
        }
        static void MarkDestroyed(Transform t)
        {
            GameObject go = t.gameObject;
            go._destroyed = true;
            foreach (var c in go._components.ToArray())
            {
                c._destroyed = true;
                if (c._awoken && c is MonoBehaviour) Messages.Send(c, "OnDestroy", null);
            }
            foreach (var ch in t._children.ToArray()) MarkDestroyed(ch);
        }

        internal static void RequestLoad(int index)
        {
            if (_inFrame) _pendingLoad = index; else LoadNow(index);
        }
        internal static AsyncOperation RequestLoadAsync(int index)
        {
            if (!_builders.ContainsKey(index)) { LoadNow(index); return null; }
            var op = new AsyncOperation(index);
            _loads.Add(op);
            return op;
        }
        static void ProcessLoads()
        {
            if (_pendingLoad >= 0) { int i = _pendingLoad; _pendingLoad = -1; LoadNow(i); }
            foreach (var op in _loads.ToArray())
            {
                // Progress jumps to 0.9 after one frame, and the scene loads on the next frame
                // once activation is allowed; in Unity the time this takes depends on the actual
                // loading.
                if (op._stage == 0) { op.progress = 0.9f; op._stage = 1; }
                else if (op.allowSceneActivation)
                {
                    _loads.Remove(op);
                    LoadNow(op._sceneIndex);
                    op.Finish();
                }
            }
        }
        static void LoadNow(int index)
        {
            if (!_builders.TryGetValue(index, out Action build))
            {
                Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var root in Roots) if (!root._keep) DestroyNow(root);
            _destroyQueue.RemoveAll(p => p.Key._destroyed);
            SceneManager._activeIndex = index;
            build();
        }
        #endregion
    }

    public static class Time
    {
        internal static double _time, _unscaledTime, _fixedTime;
        internal static float _dt, _udt;
        internal static bool _inFixed;
        static float _timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime { get { return _inFixed ? fixedDeltaTime : _dt; } }
        public static float unscaledDeltaTime { get { return _udt; } }
        public static float time { get { return _inFixed ? (float)_fixedTime : (float)_time; } }
        public static float timeScale { get { return _timeScale; } set { _timeScale = value < 0f ? 0f : value; } }

        internal static void Advance(float dt)
        {
            _udt = dt; _dt = dt * _timeScale;
            _unscaledTime += dt; _time += _dt;
        }
        internal static void ResetClock()
        {
            _time = _unscaledTime = _fixedTime = 0; _dt = _udt = 0f; _inFixed = false;
            _timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _autoRelease = new HashSet<KeyCode>();
        static readonly List<(KeyCode key, bool press, bool oneFrame)> _queue = new List<(KeyCode, bool, bool)>();

        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }

        internal static void Queue(KeyCode key, bool press, bool oneFrame) { _queue.Add((key, press, oneFrame)); }
        internal static void BeginFrame()
        {
            _down.Clear(); _up.Clear();
            foreach (var k in _autoRelease) { _held.Remove(k); _up.Add(k); }
            _autoRelease.Clear();
            foreach (var q in _queue)
            {
                if (q.press)
                {
                    if (_held.Add(q.key)) _down.Add(q.key);
                    if (q.oneFrame) _autoRelease.Add(q.key);
                }
                else if (_held.Remove(q.key)) _up.Add(q.key);
            }
            _queue.Clear();
        }
        internal static void ResetKeys() { _held.Clear(); _down.Clear(); _up.Clear(); _autoRelease.Clear(); _queue.Clear(); }
    }

    public enum KeyCode
    {
        Escape = 27, Space = 32,
        A = 97, D = 100, E, I = 105, J, K, L, O = 111, P, Q, R, S, T, U, W = 119, X, Y
    }
}
