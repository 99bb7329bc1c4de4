// Stand-in for Unity's UI package (UnityEngine.UI): components keep their values; nothing is drawn or laid out.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color _color = Color.white;
        public virtual Color color { get { return _color; } set { _color = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string _text = "";
        public virtual string text { get { return _text; } set { _text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        [SerializeField] float _fillAmount = 1f;
        public Sprite sprite;
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool _interactable = true;
        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        public virtual bool IsInteractable() { return _interactable; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent _onClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return _onClick; } }

        // 事件系统送来的点击（EngineLoop.Click 检查过能否点击）
        internal void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            _onClick.Invoke();
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class InputField : Selectable
    {
        [SerializeField] string _text = "";
        public int characterLimit;
        public Graphic placeholder;
        public Text textComponent;
        public bool isFocused { get; private set; }

        public string text
        {
            get { return _text; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == _text) return;
                _text = v;
                if (textComponent != null) textComponent.text = v;
                if (placeholder != null) placeholder.enabled = v.Length == 0;
            }
        }
        /// <summary>
        /// Unity has no such hook; this stub fills placeholder and textComponent from children
        /// named Placeholder and Text.
        /// </summary>
        internal override void OnAddedToPlaceholder()
        {
            placeholder = transform.Find("Placeholder").GetComponent<Text>();
            textComponent = transform.Find("Text").GetComponent<Text>();
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        [SerializeField] float _h;
        /// <summary>
        /// The value is only stored here, whereas Unity's setter moves the content within the
        /// viewport.
        /// </summary>
        public float horizontalNormalizedPosition { get { return _h; } set { _h = value; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] RectOffset _padding = new RectOffset();
        public RectOffset padding { get { return _padding; } }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Axis startAxis = Axis.Horizontal;
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing = Vector2.zero;
        public Constraint constraint = Constraint.Flexible;
        [SerializeField] int _constraintCount = 2;
        public int constraintCount { get { return _constraintCount; } set { _constraintCount = Math.Max(1, value); } }
    }
}

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
    }
}
