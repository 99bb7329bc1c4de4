/*
 * Wraps one UI component object: the constructor gets an instance of the given type from
 * UIManager, parents it under the supplied transform with unit scale and zero local position, then
 * calls the virtual Init hook. Recycle hands the object back to UIManager under the same type, and
 * SetVisble switches its active state.
 */
using UnityEngine;

public class BaseComponet : IBaseComponet
{
    protected GameObject _comGo;
    protected Transform _comTran;
    protected UIComType _comType;
    protected bool _isVisble;

    public bool IsVisble { get; private set; }

    public BaseComponet(UIComType type, Transform father)
    {
        _comType = type;
        _comGo = UIManager.Instance.CreateCom(type);
        _comGo.SetActive(true);
        _isVisble = true;

        _comTran = _comGo.transform;
        _comTran.SetParent(father);
        _comTran.localScale = new Vector3(1, 1, 1);
        _comTran.localPosition = new Vector3(0, 0, 0);
        Init();
    }

    public UIComType ComType
    {
        get
        {
            return _comType;
        }
    }

    public GameObject ComGo
    {
        get
        {
            return _comGo;
        }
    }

    public Transform ComTran
    {
        get
        {
            return _comTran;
        }
    }

    public virtual void Init()
    {

    }
    public virtual void SetCom()
    {

    }
    public virtual void Recycle()
    {
        if (_comGo != null)
        {
            UIManager.Instance.RecycleCom(_comType, _comGo);
        }
    }

    /// <summary>
    /// Returns early when the requested state already matches the cached flag, so repeated calls
    /// don't call SetActive again.
    /// </summary>
    public void SetVisble(bool isVisble)
    {
        if (_isVisble == isVisble)
        {
            return;
        }
        ComGo.SetActive(isVisble);
        _isVisble = isVisble;
    }
}
