// Stand-in for Unity's legacy Animation: clips advance with scaled time and fire their AnimationEvents (no poses).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName = "";
        public int intParameter;
        public AnimationState animationState { get; internal set; }
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> _events = new List<AnimationEvent>();
        float _length = 1f;

        public AnimationClip() { }
        internal AnimationClip(string name, float length) { this.name = name; _length = length; }

        public float length { get { return _length; } }
        public void AddEvent(AnimationEvent evt) { _events.Add(evt); }
        internal List<AnimationEvent> EventList { get { return _events; } }
    }

    public sealed class AnimationState
    {
        internal bool _playing;
        internal bool _justStarted;
        internal int _session;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float speed = 1f;
        public float time;
        public float length { get { return clip.length; } }
    }

    public sealed class Animation : Behaviour
    {
        [SerializeField] List<AnimationClip> _clips = new List<AnimationClip>();
        [SerializeField] List<string> _clipNames = new List<string>();
        readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        #region Clips
        public void AddClip(AnimationClip clip, string newName)
        {
            int i = _clipNames.IndexOf(newName);
            if (i >= 0) { _clips[i] = clip; _states.Remove(newName); }
            else { _clips.Add(clip); _clipNames.Add(newName); }
        }

        // 占位对象上缺的片段补一个 1 秒的空片段
        public AnimationClip GetClip(string name)
        {
            // Unity's GetClip returns null for a missing name on any object. This stub returns
            // null only when the object is not a placeholder.
            int i = _clipNames.IndexOf(name);
            if (i >= 0) return _clips[i];
            if (gameObject != null && gameObject._placeholder)
            {
                var c = new AnimationClip(name, 1f);
                AddClip(c, name);
                return c;
            }
            return null;
        }

        public AnimationState this[string name] { get { return GetState(name); } }
        AnimationState GetState(string name)
        {
            if (name == null) return null;
            if (_states.TryGetValue(name, out var s)) return s;
            AnimationClip c = GetClip(name);
            if (c == null) return null;
            s = new AnimationState { clip = c, name = name };
            _states[name] = s;
            return s;
        }
        #endregion

        #region Play / Stop
        public bool Play(string animation)
        {
            AnimationState s = GetState(animation);
            if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            // Every other playing state is stopped, since there are no layers. Unity's Play by
            // default stops only states in the same layer.
            foreach (var other in _states.Values) if (other != s && other._playing) StopState(other);
            if (!s._playing)
            {
                // 已播完（停在末端）的片段从头开始
                if (s.speed >= 0f && s.time >= s.length) s.time = 0f;
                if (s.speed < 0f && s.time <= 0f) s.time = s.length;
                s._playing = true;
                s._justStarted = true;
                s._session++;
            }
            return true;
        }

        public void Stop() { foreach (var s in _states.Values) StopState(s); }
        public void Stop(string name) { if (_states.TryGetValue(name, out var s)) StopState(s); }
        void StopState(AnimationState s) { s._playing = false; s.time = 0f; s._session++; }
        public bool IsPlaying(string name) { return _states.TryGetValue(name, out var s) && s._playing; }
        #endregion

        #region Playback (called once a frame by the loop)
        internal void Advance(float dt)
        {
            foreach (var s in new List<AnimationState>(_states.Values))
            {
                if (!s._playing) continue;
                float len = s.length;
                float from = s.time, to = from + dt * s.speed;
                bool inclusiveStart = s._justStarted;
                s._justStarted = false;
                var fire = new List<AnimationEvent>();
                if (s.speed >= 0f)
                {
                    // Every clip stops at its end here. Unity's wrapMode can make a state loop or
                    // ping-pong, which this stub has no way to do.
                    if (to >= len) { to = len; s._playing = false; }
                    Collect(s.clip, from, to, inclusiveStart, fire);
                }
                else
                {
                    if (to <= 0f) { to = 0f; s._playing = false; }
                    CollectBack(s.clip, to, from, inclusiveStart, fire);
                }
                s.time = to;
                int session = s._session;
                foreach (var ev in fire)
                {
                    if (s._session != session || _destroyed || !gameObject.activeInHierarchy) break; // Stop：其余事件不再触发
                    ev.animationState = s;
                    SendEvent(ev);
                }
            }
        }

        // 正向：from < t <= to（刚开始播时含 from）
        static void Collect(AnimationClip c, float from, float to, bool inclusiveFrom, List<AnimationEvent> into)
        {
            var evs = new List<AnimationEvent>(c.EventList);
            evs.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (var e in evs) if ((e.time > from || (inclusiveFrom && e.time >= from)) && e.time <= to) into.Add(e);
        }
        // 反向：to <= t < from（刚开始播时含 from），时间从大到小
        static void CollectBack(AnimationClip c, float to, float from, bool inclusiveFrom, List<AnimationEvent> into)
        {
            var evs = new List<AnimationEvent>(c.EventList);
            evs.Sort((a, b) => b.time.CompareTo(a.time));
            foreach (var e in evs) if ((e.time < from || (inclusiveFrom && e.time <= from)) && e.time >= to) into.Add(e);
        }

        void SendEvent(AnimationEvent ev)
        {
            bool received = false;
            foreach (var c in gameObject._components.ToArray())
                if (c is MonoBehaviour && !c._destroyed && Messages.Send(c, ev.functionName, ev)) received = true;
            if (!received)
                Debug.LogError("AnimationEvent '" + ev.functionName + "' on animation '" + ev.animationState?.name + "' has no receiver!");
        }
        #endregion
    }
}
