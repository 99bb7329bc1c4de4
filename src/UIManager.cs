/*
 * Creates and tracks the UI objects. Init runs UIContent's setup, then instantiates a canvas and
 * an EventSystem that persist across scene loads. Dialogs are instantiated under the canvas on
 * request and registered by type in a map that HideAllDialog walks. Components are pooled per
 * UIComType in first-in, first-out queues: RecycleCom deactivates and enqueues, and CreateCom
 * dequeues or instantiates a fresh unparented copy. Pooled objects come back inactive, so the
 * caller reactivates and reparents them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理：第一次取 Instance 时运行 UIContent.Init，创建画布和 EventSystem（切换场景时保留），
/// 面板第一次显示时在画布下创建，组件按类型放入对象池重复使用。
/// </summary>
public class UIManager
{
    private static UIManager _instance = null;
    private static readonly object lylock = new object();

    private Transform _canvasTran;
    private Dictionary<UIDialogType, IBaseDialog> _dicDialogs = new Dictionary<UIDialogType, IBaseDialog>();
    private Dictionary<UIComType, Queue<GameObject>> _dicComPool = new Dictionary<UIComType, Queue<GameObject>>();

    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (lylock)
                {
                    if (_instance == null)
                    {
                        // 先赋值再 Init：UIContent.Init 里会再取 Instance 注册面板
                        _instance = new UIManager();
                        _instance.Init();
                    }
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// 已注册的面板
    /// </summary>
    public Dictionary<UIDialogType, IBaseDialog> DicDialogs
    {
        get
        {
            return _dicDialogs;
        }
    }

    /// <summary>
    /// 画布下最上层的层级索引
    /// </summary>
    public int MaxSiblingIndex
    {
        get
        {
            // The last child is drawn on top, so with children A, B and C this returns 2.
            return _canvasTran.childCount - 1;
        }
    }

    private void Init()
    {
        UIContent.Instance.Init();

        GameObject canvasGo = LoadGo(UIContent.Instance.CanvasPath, null);
        // Marked to survive scene loads, so one canvas, with the dialogs created under it, serves
        // every scene.
        Object.DontDestroyOnLoad(canvasGo);
        _canvasTran = canvasGo.transform;

        GameObject eventSystemGo = LoadGo(UIContent.Instance.EventSystemPath, null);
        Object.DontDestroyOnLoad(eventSystemGo);
        // 预制体上的 EventSystem 组件成为 EventSystem.current（PlayerControl 每帧要用）
        eventSystemGo.GetComponent<UnityEngine.EventSystems.EventSystem>();
    }

    /// <summary>
    /// 在画布下创建面板
    /// </summary>
    public GameObject CreateDialog(UIDialogType dialogType)
    {
        return LoadGo(UIContent.Instance.GetDialogPath(dialogType), _canvasTran);
    }

    public void AddDialogToDic(IBaseDialog dialog)
    {
        // Indexer assignment, so a second dialog of the same type replaces the first rather than
        // throwing.
        _dicDialogs[dialog.DialogType] = dialog;
    }

    public void HideAllDialog()
    {
        foreach (IBaseDialog dialog in _dicDialogs.Values)
        {
            dialog.Hide();
        }
    }

    #region 组件池
    /// <summary>
    /// 先取池中回收的组件，没有再新建；父节点由调用者设置
    /// </summary>
    public GameObject CreateCom(UIComType comType)
    {
        Queue<GameObject> pool;
        // A missing queue and an empty queue both fall through to a fresh load.
        if (_dicComPool.TryGetValue(comType, out pool) && pool.Count > 0)
        {
            return pool.Dequeue();
        }
        return LoadGo(UIContent.Instance.GetComPath(comType), null);
    }

    /// <summary>
    /// 回收组件：隐藏后放入池中，按回收顺序再取出
    /// </summary>
    public void RecycleCom(UIComType comType, GameObject comGo)
    {
        Queue<GameObject> pool;
        if (!_dicComPool.TryGetValue(comType, out pool))
        {
            pool = new Queue<GameObject>();
            _dicComPool.Add(comType, pool);
        }
        comGo.SetActive(false);
        pool.Enqueue(comGo);
    }
    #endregion

    /// <summary>
    /// 从 Resources 加载预制体并实例化，以路径最后一段命名
    /// </summary>
    private GameObject LoadGo(string path, Transform parent)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        GameObject go = parent == null ? Object.Instantiate(prefab) : Object.Instantiate(prefab, parent);
        // Names the instance after the last path segment, replacing Unity's "(Clone)" name:
        // "UI/Tips" becomes "Tips". A path with no slash is used whole, since LastIndexOf returns
        // -1.
        go.name = path.Substring(path.LastIndexOf('/') + 1);
        return go;
    }
}
