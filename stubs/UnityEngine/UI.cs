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
        public bool raycastTarget = true;
        public virtual Color color { get { return _color; } set { _color = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string _text = "";
        public int fontSize = 14;
        public bool supportRichText = true;
        public virtual string text { get { return _text; } set { _text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        [SerializeField] float _fillAmount = 1f;
        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type = Type.Simple;
        public FillMethod fillMethod = FillMethod.Radial360;
        public int fillOrigin;
        public bool fillClockwise = true;
        public bool preserveAspect;
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
        // 占位图片没有尺寸；有尺寸时按图片大小设置
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite ?? sprite;
            if (s != null && s.rect.width > 0f) rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool _interactable = true;
        public Graphic targetGraphic;
        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        public virtual bool IsInteractable() { return _interactable; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent _onClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return _onClick; } set { _onClick = value; } }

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
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] string _text = "";
        public int characterLimit;
        public Graphic placeholder;
        public Text textComponent;
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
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
                onValueChanged.Invoke(v);
            }
        }
        internal override void OnAddedToPlaceholder()
        {
            placeholder = transform.Find("Placeholder").GetComponent<Text>();
            textComponent = transform.Find("Text").GetComponent<Text>();
        }
        // 取得焦点时，和 Unity 一样在最前面建出光标对象
        public void ActivateInputField()
        {
            isFocused = true;
            const string CARET = "InputField Input Caret";
            foreach (Transform c in transform) if (c.name == CARET) return;
            var caret = new GameObject(CARET, typeof(RectTransform));
            caret.transform.SetParent(transform, false);
            caret.transform.SetAsFirstSibling();
        }
        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(_text);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        [SerializeField] float _h, _v = 1f;
        public Vector2 velocity;
        public float horizontalNormalizedPosition { get { return _h; } set { _h = value; } }
        public float verticalNormalizedPosition { get { return _v; } set { _v = value; } }
        public Vector2 normalizedPosition { get { return new Vector2(_h, _v); } set { _h = value.x; _v = value.y; } }
        public void StopMovement() { velocity = Vector2.zero; }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] RectOffset _padding = new RectOffset();
        public RectOffset padding { get { return _padding; } set { _padding = value; } }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Corner startCorner = Corner.UpperLeft;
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
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }
}
