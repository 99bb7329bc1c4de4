/*
 * Scroll-list helper that sets a ScrollRect and GridLayoutGroup to scroll along one axis. It
 * creates only enough item prefabs to cover the visible area plus two extra lines, and uses grid
 * padding to take up the space of the remaining items. Init derives the cell stride and pool size
 * from the layout and the viewport, and InitItem sets the padding. While dragging horizontally,
 * OnDrag moves padding from the right to the left side in whole-cell steps and reorders siblings
 * so the pooled items follow the view; Update renames each item by its grid position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UIScrollViewContent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public enum ScrollMode : int
    {
        Horizontal = 0,
        Vertical = 1
    }

    /// <summary>
    /// Extra lines of cells beyond those that fit in the viewport, added to the pool size in Init.
    /// </summary>
    const int EXPAND_COUNT = 2;
    [SerializeField]
    private ScrollRect _scrollRect;
    [SerializeField]
    private GridLayoutGroup _gridLayoutGroup;
    /// <summary>
    /// cellHeight
    /// </summary>
    [SerializeField]
    private int _cellHeight;
    [SerializeField]
    private int _cellWidth;
    /// <summary>
    /// 布局组顶部偏移值
    /// </summary>
    [SerializeField]
    private int _offsetTop;
    /// <summary>
    /// 布局组底部偏移值
    /// </summary>
    [SerializeField]
    private int _offsetBottom;
    /// <summary>
    /// 布局组右侧偏移值
    /// </summary>
    [SerializeField]
    private int _offsetRight;
    /// <summary>
    /// 布局组左侧偏移值
    /// </summary>
    [SerializeField]
    private int _offsetLeft;
    /// <summary>
    /// scrollView的宽度
    /// </summary>
    [SerializeField]
    private float _scrollViewWidth;
    /// <summary>
    /// scrollView的高度
    /// </summary>
    [SerializeField]
    private float _scrollViewHeight;
    /// <summary>
    /// 每列分布数量
    /// </summary>
    [SerializeField]
    private int _cellColumn;
    /// <summary>
    /// 每行分布数量
    /// </summary>
    [SerializeField]
    private int _cellRow;
    /// <summary>
    /// item的数量
    /// </summary>
    [SerializeField]
    private int _cellCount;
    /// <summary>
    /// 滑动方式（水平，垂直）
    /// </summary>
    [SerializeField]
    private ScrollMode _scrollMode;
    /// <summary>
    /// 布局组行数
    /// </summary>
    [SerializeField]
    private int _constraintCount;
    [SerializeField]
    private Transform _contentTran;
    [SerializeField]
    private GameObject _itemPrefab;
    [SerializeField]
    private List<Transform> listItem = new List<Transform>();
    /// <summary>
    /// Lines of cells with no created item behind them. InitItem sets this from the items beyond
    /// the pool, and OnDrag uses it as the most cell strides the padding can shift.
    /// </summary>
    [SerializeField]
    private int _exceedRow;
    private int _exceedColumn;
    private int _paddingRight;
    private int _paddingBottom;

    /// <summary>
    /// Position along the scroll axis of the last pooled item, read right after creation. OnDrag
    /// moves any item whose position plus the content offset goes past this value to the front.
    /// </summary>
    private float _maxInterval;

    public UIScrollViewContent(ScrollRect scrollRect, GridLayoutGroup girdLayoutGroup, ScrollMode scrollMode, int constraintCount)
    {
        _scrollRect = scrollRect;
        _gridLayoutGroup = girdLayoutGroup;
        _scrollMode = scrollMode;
        _constraintCount = constraintCount;
        Init();
    }
    /// <summary>
    /// Init runs with the serialized scroll rect, layout group, mode and constraint count, so these
    /// must be set in the inspector.
    /// </summary>
    void Awake()
    {
        Init();

    }
    void Init()
    {
        _contentTran = _scrollRect.content.GetComponent<Transform>();
        switch (_scrollMode)
        {
            case ScrollMode.Horizontal:
                _scrollRect.horizontal = true;
                _scrollRect.vertical = false;
                _gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedRowCount;
                _gridLayoutGroup.constraintCount = _constraintCount;
                _gridLayoutGroup.startAxis = GridLayoutGroup.Axis.Vertical;
                break;
            case ScrollMode.Vertical:
                _scrollRect.horizontal = false;
                _scrollRect.vertical = true;
                _gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                _gridLayoutGroup.constraintCount = _constraintCount;
                _gridLayoutGroup.startAxis = GridLayoutGroup.Axis.Horizontal;
                break;
        }
        // Cell size plus spacing, truncated to int, so each value is the stride between
        // neighbouring cells; e.g. cellSize.x 100 and spacing.x 10 give 110.
        _cellWidth = (int)(_gridLayoutGroup.cellSize.x + _gridLayoutGroup.spacing.x);
        _cellHeight = (int)(_gridLayoutGroup.cellSize.y + _gridLayoutGroup.spacing.y);
        _offsetTop = _gridLayoutGroup.padding.top;
        _offsetBottom = _gridLayoutGroup.padding.bottom;
        _offsetRight = _gridLayoutGroup.padding.right;
        _offsetLeft = _gridLayoutGroup.padding.left;
        _scrollViewHeight = _scrollRect.transform.GetComponent<RectTransform>().sizeDelta.y;
        _scrollViewWidth = _scrollRect.transform.GetComponent<RectTransform>().sizeDelta.x;
        switch (_scrollMode)
        {
            case ScrollMode.Horizontal:
                // Cells that fit across the viewport, rounded up. E.g. width 500 with 20 padding
                // on each side and stride 110 gives 460/110 ≈ 4.18, so 5 columns; with 2 extra
                // lines and constraintCount 3, the pool is (5+2)*3 = 21 items.
                _cellColumn = (int)Mathf.Ceil((_scrollViewWidth - _offsetLeft - _offsetRight) / _cellWidth);
                _cellCount = (_cellColumn + EXPAND_COUNT) * _constraintCount;
                break;
            case ScrollMode.Vertical:
                _cellRow = (int)Mathf.Ceil((_scrollViewHeight - _offsetTop - _offsetBottom) / _cellHeight);
                _cellCount = (_cellRow + EXPAND_COUNT) * _constraintCount;
                break;
        }

        InitItem(100);

    }

    public void PaddingItem<T>(List<T> list)
    {

    }

    void InitItem(int itemCount)
    {
        // With more items than the pool, only _cellCount objects are created and the rest become
        // padding on the far side. E.g. 100 items with 21 pooled leaves 79, which over 3 rows
        // rounds up to 27 lines, so right padding is offsetRight + 27*110.
        if (itemCount > _cellCount)
        {
            for (int i = 0; i < _cellCount; i++)
            {
                CreateItem();
            }
            var remainCount = itemCount - _cellCount;

            switch (_scrollMode)
            {
                case ScrollMode.Horizontal:
                    _exceedRow = (int)Mathf.Ceil(remainCount / (float)_constraintCount);
                    _paddingRight = _offsetRight + _exceedRow * _cellWidth;
                    _gridLayoutGroup.padding.right = _paddingRight;
                    _gridLayoutGroup.padding.left = _offsetLeft;

                    _maxInterval = listItem[listItem.Count - 1].localPosition.x;

                    break;
                case ScrollMode.Vertical:
                    _exceedColumn = (int)Mathf.Ceil(remainCount / (float)_constraintCount);
                    _paddingBottom = _offsetBottom + _exceedColumn * _cellHeight;
                    _gridLayoutGroup.padding.bottom = _paddingBottom;
                    _gridLayoutGroup.padding.top = _offsetTop;
                    _maxInterval = listItem[listItem.Count - 1].localPosition.y;
                    break;
            }

        }
        else
        {
            // When every item fits, one object is made per item and the padding goes back to the
            // cached values on all four sides.
            for (int i = 0; i < itemCount; i++)
            {
                CreateItem();
            }

            switch (_scrollMode)
            {
                case ScrollMode.Horizontal:
                    _gridLayoutGroup.padding.right = _offsetRight;
                    _gridLayoutGroup.padding.left = _offsetLeft;
                    _gridLayoutGroup.padding.bottom = _offsetBottom;
                    _gridLayoutGroup.padding.top = _offsetTop;
                    break;
                case ScrollMode.Vertical:
                    _gridLayoutGroup.padding.right = _offsetRight;
                    _gridLayoutGroup.padding.left = _offsetLeft;
                    _gridLayoutGroup.padding.bottom = _offsetBottom;
                    _gridLayoutGroup.padding.top = _offsetTop;
                    break;
            }
        }

    }

    /// <summary>
    /// Moves spaceCount cell strides of padding from the trailing side to the leading side, keeping
    /// their sum the same so the content size does not change; e.g. with stride 110 and spaceCount
    /// 2, left gains 220 and right loses 220. Relies on _paddingRight or _paddingBottom, which only
    /// the overflow path of InitItem sets.
    /// </summary>
    void SetGridLayoutPadding(int spaceCount)
    {
        switch (_scrollMode)
        {
            case ScrollMode.Horizontal:
                _gridLayoutGroup.padding.left = _offsetLeft + spaceCount * _cellWidth;
                _gridLayoutGroup.padding.right = _paddingRight - spaceCount * _cellWidth;
                break;
            case ScrollMode.Vertical:
                _gridLayoutGroup.padding.top = _offsetTop + spaceCount * _cellHeight;
                _gridLayoutGroup.padding.bottom = _paddingBottom - spaceCount * _cellHeight;
                break;

        }

    }

    public void CreateItem()
    {
        GameObject item = GameObject.Instantiate(_itemPrefab, _contentTran);

        listItem.Add(item.transform);
    }
    public void ResfreshItemDate(int index)
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {

    }

    public void OnDrag(PointerEventData eventData)
    {
        switch (_scrollMode)
        {
            case ScrollMode.Horizontal:

                // Content dragged past its start, where x is positive, leaves the layout as it is.
                if (_contentTran.localPosition.x > 0)
                {
                    return;
                }

                // Whole cell strides scrolled past, clamped between 0 and _exceedRow; e.g. content
                // at x = -250 with stride 110 gives 2.
                var count = (int)(-_contentTran.localPosition.x / _cellWidth);
                if (count < 0)
                {
                    count = 0;
                }
                if (count > _exceedRow)
                {
                    count = _exceedRow;
                }
                SetGridLayoutPadding(count);
                //重置item的位置
                for (int i = 0; i < listItem.Count; i++)
                {

                    // Items now left of the padded start move to the end of the sibling order, and
                    // items past _maxInterval move to the front. The grid places children in
                    // sibling order, so this moves them to the other side.
                    if (listItem[i].localPosition.x < count * _cellWidth)
                    {
                        listItem[i].SetAsLastSibling();
                    }
                    if (listItem[i].localPosition.x + _contentTran.localPosition.x > _maxInterval)
                    {
                        listItem[i].SetAsFirstSibling();
                    }
                }

                break;
            case ScrollMode.Vertical:
                break;
        }
    }

    private void Update()
    {
        switch (_scrollMode)
        {
            case ScrollMode.Horizontal:
                for (int i = 0; i < listItem.Count; i++)
                {
                    // Index comes from position: column times rows per column, plus row. E.g. x
                    // 220 and y -110 with strides of 110 give column 2 and row 1, so with
                    // constraintCount 3 the item is named cell7.
                    var column = (int)(listItem[i].localPosition.x / _cellWidth);
                    var row = (int)(-listItem[i].localPosition.y / _cellHeight);
                    var index = column * _constraintCount + row;
                    listItem[i].name = "cell" + index;
                }
                break;
            case ScrollMode.Vertical:
                break;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }
}
