/*
 * Generic base for full dialogs, each held as one lazily created instance per subclass through the
 * static Instance. CreateDialog must run first to record the dialog type, because Show uses that
 * type to ask UIManager for the panel the first time. Later shows reuse the same panel and only
 * change the CanvasGroup's alpha and raycast blocking. Hide reverses that and then runs the
 * AfterHide and RecycleCom hooks, and the _isVisible flag means a second Show or Hide in a row
 * does nothing.
 */
using UnityEngine;

public class BaseDialog<T> : IBaseDialog where T : new()
{
    protected static T _Instance;
    protected static readonly object lylock = new object();

    protected GameObject _panelGo;
    protected Transform _panelTran;
    protected UIDialogType _dialogType;

    protected bool _isVisible;
    protected CanvasGroup _canvasGroup;

    public BaseDialog()
    {
    }
    public GameObject PanelGo
    {
        get
        {
            return _panelGo;
        }
    }

    public Transform PanelTran
    {
        get
        {
            return _panelTran;
        }
    }

    public int SiblingIndex
    {
        get
        {
            if (null != PanelTran)
            {
                return PanelTran.GetSiblingIndex();
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Position relative to UIManager.MaxSiblingIndex; e.g. a panel at index 5 with a maximum of 7
    /// gives -2, and passing -2 as offsetIndex to SetHierarchy puts the panel back at 5 while that
    /// maximum is unchanged.
    /// </summary>
    public int OffsetSiblingIndex
    {
        get
        {
            if (null != PanelTran)
            {
                return (PanelTran.GetSiblingIndex() - UIManager.Instance.MaxSiblingIndex);
            }
            else
            {
                return 0;
            }
        }
    }

    public bool IsVisble
    {
        get
        {
            return _isVisible;
        }

        set
        {
            _isVisible = value;
        }
    }

    public UIDialogType DialogType
    {
        get
        {
            return _dialogType;
        }
    }

    /// <summary>
    /// Double-checked lock: the outer null test skips locking once the instance exists, and the
    /// inner test stops two threads that both saw null from each creating one.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                lock (lylock)//加锁
                {
                    if (_Instance == null)
                    {
                        _Instance = new T();
                    }
                }
            }
            return _Instance;
        }
    }

    public void CreateDialog(UIDialogType uiDialogType)
    {
        _dialogType = uiDialogType;
    }

    /// <summary>
    /// Called from Show only when the panel is first created. The base version sends a "LoginNum"
    /// event while GameConfig.FirstLogin is true and then clears the flag, so an override that does
    /// not call base skips this.
    /// </summary>
    public virtual void Init()
    {
        if (GameConfig.FirstLogin)
        {
            YunBuAdManager.Instance.OnEvent("LoginNum");
            GameConfig.FirstLogin = false;
        }
    }
    public virtual void Show()
    {
        if (_isVisible)
        {
            return;
        }
        // The panel is created on the first Show only. Its root needs a CanvasGroup, because every
        // show and hide writes to the one fetched here.
        if (null == _panelGo)
        {
            _panelGo = UIManager.Instance.CreateDialog(_dialogType);
            _panelTran = _panelGo.transform;
            _canvasGroup = _panelGo.GetComponent<CanvasGroup>();
            _panelGo.SetActive(true);
            Init();
        }
        CanvasShowLogic();
        AfterShow();
        _isVisible = true;
    }

    public virtual void Show(bool isLast, int offsetIndex = 0)
    {
        Show();
        SetHierarchy(isLast, offsetIndex);
    }

    public virtual void CanvasShowLogic()
    {
        _canvasGroup.alpha = 1;
        _canvasGroup.blocksRaycasts = true;
    }

    public virtual void Hide()
    {
        if (!_isVisible)
        {
            return;
        }
        CanvasHideLogic();
        AfterHide();
        RecycleCom();
        _isVisible = false;

    }
    public virtual void CanvasHideLogic()
    {
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;
    }
    public virtual void AfterShow()
    {

    }
    public virtual void AfterHide()
    {

    }
    public virtual void RecycleCom()
    {

    }

    public virtual void SetHierarchy(bool isLast, int offsetIndex = 0)
    {
        if (!PanelTran)
        {
            return;
        }
        if (isLast)
        {
            PanelTran.SetAsLastSibling();
            return;
        }
        else
        {
            // E.g. MaxSiblingIndex 7 with offset -2 gives index 5; a result below zero is clamped
            // to 0, the first sibling.
            int index = UIManager.Instance.MaxSiblingIndex + offsetIndex;
            if (index < 0)
            {
                index = 0;
            }
            PanelTran.SetSiblingIndex(index);
        }
    }

    public virtual void Update()
    {

    }
}
