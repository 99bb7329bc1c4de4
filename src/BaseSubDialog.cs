/*
 * Base for a panel that already exists in a hierarchy instead of being created by UIManager.
 * BindSubDialog adopts the given GameObject, starts it hidden through its CanvasGroup and then
 * calls Init. Show and Hide then toggle alpha and raycast blocking and run the AfterShow,
 * AfterHide and RecycleCom hooks, with _isVisible guarding against repeated calls.
 */
using UnityEngine;

public class BaseSubDialog : IBaseSubDialog
{
    protected GameObject _panelGo;
    protected Transform _panelTran;
    protected bool _isVisible;
    protected CanvasGroup _canvasGroup;
    public BaseSubDialog() { }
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

    /// <summary>
    /// Must run before Show or Hide, because both use the CanvasGroup fetched here. The panel is
    /// forced hidden so that what is on screen matches the false flag.
    /// </summary>
    public virtual void BindSubDialog(GameObject panelGo)
    {
        _panelGo = panelGo;
        _panelTran = _panelGo.transform;
        _canvasGroup = _panelGo.GetComponent<CanvasGroup>();
        _isVisible = false;
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;
        Init();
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

    public virtual void Init()
    {

    }
    public virtual void Show()
    {
        if (_isVisible)
        {
            return;
        }
        CanvasShowLogic();
        AfterShow();
        _isVisible = true;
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
    public virtual void Update()
    {

    }
}
