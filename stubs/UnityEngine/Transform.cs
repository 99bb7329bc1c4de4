// Stand-in for Unity's Transform and RectTransform: hierarchy, sibling order, Find, positions (no scale in world math).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        internal Vector3 _localPosition = Vector3.zero;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        internal Transform() { }

        #region Hierarchy
        public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }

        public int GetSiblingIndex() { return _parent == null ? EngineLoop.RootIndex(gameObject) : _parent._children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, whereas Unity reorders root objects within their
            // scene.
            if (_parent == null) return;
            var list = _parent._children;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { if (_parent != null) SetSiblingIndex(_parent._children.Count); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) { if (p != null) SetAsLastSibling(); return; }
            bool before = gameObject.activeInHierarchy;
            SetParentRaw(p, worldPositionStays);
            bool after = gameObject.activeInHierarchy;
            if (before != after)
            {
                if (after) GameObject.ActivateTree(this);
                else GameObject.DeactivateFrom(this);
            }
        }

        internal void SetParentRaw(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position; Quaternion wr = rotation;
            if (_parent != null) _parent._children.Remove(this);
            _parent = p;
            if (p != null) p._children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
        }

        // "a/b/c"；占位对象上缺的路径会被建出来
        public Transform Find(string path)
        {
            Transform cur = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in cur._children) if (!c._destroyed && c.name == part) { next = c; break; }
                if (next == null)
                {
                    // Unity never builds children in Find; it returns null as soon as any part is
                    // missing.
                    if (!cur.gameObject._placeholder) return null;
                    next = Placeholders.NewChild(cur, part);
                }
                cur = next;
            }
            return cur;
        }
        #endregion

        #region Position
        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.position + _parent.rotation * _localPosition; }
            set { _localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        #endregion
    }

    // 每个 GameObject 的 transform 都是这个类型；_isRect 为真时才作为 RectTransform 被 GetComponent 找到
    public sealed class RectTransform : Transform
    {
        internal bool _isRect;
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        internal RectTransform() { }
    }
}
