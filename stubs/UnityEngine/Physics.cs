// Stand-in for Unity's physics types (nothing is simulated; contacts come from EngineLoop.Touch) and AndroidJavaObject (records calls).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component { }

    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        // 没有物理模拟：射线什么也碰不到
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return new RaycastHit[0]; }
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

    public class AndroidJavaObject : System.IDisposable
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
        // 没有 Java 环境：调用只被记录
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args, true); }
        // 没有 Java 端的全局引用可放：释放也只被记录
        public void Dispose() { Record("Dispose", null, false); }
    }
}
