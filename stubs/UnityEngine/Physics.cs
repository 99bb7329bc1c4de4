// Stand-in for Unity's physics types (nothing is simulated; contacts come from EngineLoop.Touch) and AndroidJavaObject (records calls).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool _enabled = true;
        public bool isTrigger;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public struct Ray
    {
        Vector3 _direction;
        public Vector3 origin;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _direction = direction.normalized; }
        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + _direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        // 没有物理模拟：射线什么也碰不到
        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return new RaycastHit[0]; }
    }

    /// <summary>One call made through AndroidJavaObject (stand-in record).</summary>
    public sealed class AndroidJavaCall
    {
        public string ClassName;
        public string Method;
        public object[] Args;
        public bool IsStatic;
        public override string ToString() { return ClassName + (IsStatic ? "::" : ".") + Method + "(" + string.Join(", ", Args) + ")"; }
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every constructor and call, in order (a constructor is recorded as method "&lt;init&gt;").</summary>
        public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();
        readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
            Record("<init>", args, false);
        }
        void Record(string method, object[] args, bool isStatic)
        {
            Calls.Add(new AndroidJavaCall { ClassName = _className, Method = method, Args = args ?? new object[0], IsStatic = isStatic });
        }
        // 没有 Java 环境：调用只被记录，取值得到默认值
        public void Call(string methodName, params object[] args) { Record(methodName, args, false); }
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args, false); return default(T); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args, true); }
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args, true); return default(T); }
        public T Get<T>(string fieldName) { Record("get:" + fieldName, null, false); return default(T); }
        public T GetStatic<T>(string fieldName) { Record("get:" + fieldName, null, true); return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
