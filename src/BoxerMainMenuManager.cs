/*
 * Keeps one ShowBoxer per stage spot in a lazily created singleton that lasts across scenes.
 * InitShowPos must be called in each club scene before any Show call, because Show parents new
 * models under the stored Transform. Show replaces the boxer model and loads the glove and short
 * prefabs as its children. SetGlove and SetShort swap only that part, so they need an earlier
 * Show.
 */
using UnityEngine;

/// <summary>
/// 主菜单场景里的拳手模型：商店展示的拳手，以及准备界面的蓝方、红方拳手。
/// 模型、拳套、短裤都从Resources/Boxer下按Id加载，拳套和短裤挂在拳手模型下。
/// </summary>
public class BoxerMainMenuManager
{
    private const string PATH_BOXER = "Boxer/Boxer_";
    private const string PATH_GLOVE = "Boxer/Glove_";
    private const string PATH_SHORT = "Boxer/Short_";

    private static BoxerMainMenuManager _instance;

    private ShowBoxer _mainBoxer = new ShowBoxer();
    private ShowBoxer _blueBoxer = new ShowBoxer();
    private ShowBoxer _redBoxer = new ShowBoxer();

    public static BoxerMainMenuManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BoxerMainMenuManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 每次进入主菜单场景时绑定三个站位，上个场景的模型已随场景销毁
    /// </summary>
    public void InitShowPos(Transform mainPos, Transform bluePos, Transform redPos)
    {
        _mainBoxer.Pos = mainPos;
        _blueBoxer.Pos = bluePos;
        _redBoxer.Pos = redPos;
    }

    /// <summary>
    /// 展示拳手，穿着该拳手存档里的拳套和短裤
    /// </summary>
    public void ShowBoxerMain(int boxerId)
    {
        // The glove and short come from this boxer's own save record, not from the current
        // boxer's.
        JsonBoxerInfo info = SaveDataManager.Instance.FindJsonBoxerInfo(boxerId);
        _mainBoxer.Show(boxerId, info.GloveId, info.ShortId);
    }

    public void SetBoxerMainGloveSkin(int gloveId)
    {
        _mainBoxer.SetGlove(gloveId);
    }

    public void SetBoxerMainShortSkin(int shortId)
    {
        _mainBoxer.SetShort(shortId);
    }

    /// <summary>
    /// 恢复展示当前拳手和他已装备的拳套、短裤（取消预览）
    /// </summary>
    public void ResetToShowCurBoxerSkin()
    {
        ShowBoxerMain(SaveDataManager.Instance.CurBoxerId);
    }

    public void ShowBlueReadyBoxer(int boxerId, int gloveId, int shortId)
    {
        _blueBoxer.Show(boxerId, gloveId, shortId);
    }

    public void ShowRedReadyBoxer(int boxerId, int gloveId, int shortId)
    {
        _redBoxer.Show(boxerId, gloveId, shortId);
    }

    /// <summary>
    /// 一个站位上的拳手模型及其拳套、短裤
    /// </summary>
    private class ShowBoxer
    {
        public Transform Pos;
        private GameObject _goBoxer;
        private GameObject _goGlove;
        private GameObject _goShort;

        public void Show(int boxerId, int gloveId, int shortId)
        {
            if (_goBoxer != null)
            {
                // Destroying the boxer also destroys its glove and short children, so they are not
                // destroyed separately here.
                GameObject.Destroy(_goBoxer);
            }
            // The path is prefix plus id, e.g. boxer 3 loads Boxer/Boxer_3 from Resources.
            _goBoxer = Load(PATH_BOXER + boxerId, Pos);
            _goGlove = Load(PATH_GLOVE + gloveId, _goBoxer.transform);
            _goShort = Load(PATH_SHORT + shortId, _goBoxer.transform);
        }

        public void SetGlove(int gloveId)
        {
            // Destroy is deferred to the end of the frame, so the old glove and the new one
            // coexist until then.
            GameObject.Destroy(_goGlove);
            _goGlove = Load(PATH_GLOVE + gloveId, _goBoxer.transform);
        }

        public void SetShort(int shortId)
        {
            GameObject.Destroy(_goShort);
            _goShort = Load(PATH_SHORT + shortId, _goBoxer.transform);
        }

        private GameObject Load(string path, Transform parent)
        {
            GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(path), parent);
            // Zeroes the local position so each part sits on its parent's origin; rotation and
            // scale keep the prefab's local values under the parent.
            go.transform.localPosition = Vector3.zero;
            return go;
        }
    }
}
