// Stand-in for Unity's UnityEngine.EventSystems (no pointer input is simulated; clicks come from EngineLoop.Click).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> _systems = new List<EventSystem>();
        public static EventSystem current { get; set; }

        // 最后启用的那个成为 current
        internal override void OnEnabledInternal() { _systems.Add(this); current = this; }
        internal override void OnDisabledInternal()
        {
            _systems.Remove(this);
            if (current == this) current = _systems.Count > 0 ? _systems[_systems.Count - 1] : null;
        }
        /// <summary>
        /// Always false in this stub; Unity reports whether the pointer is over a UI element.
        /// </summary>
        public bool IsPointerOverGameObject() { return false; }
        internal static void ClearAll() { _systems.Clear(); current = null; }
    }

    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
