/*
 * Fills the shop's boxer panel from content tables. ShowBoxer writes the name, flag sprite and
 * four property rows for a boxer, and each menu-specific refresh then sets the item-name text:
 * empty for the boxer menu, or the localized name of the glove or short being previewed. Child
 * objects are found by fixed names once in the constructor, so renaming one in the prefab makes
 * Find return null and the constructor fail.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店页左侧的拳手信息：名字、国旗、四项基础属性，以及在拳套/短裤页中正在预览的装备名称。
/// </summary>
public class MainMenuBoxerInfo
{
    private Transform _root;
    private Text _txtName;
    private Image _imgFlag;
    private Text _txtItemName;
    private UiboxerPropertyInfo[] _propertyInfos;

    public MainMenuBoxerInfo(GameObject go)
    {
        _root = go.transform;
        _txtName = _root.Find("TxtName").GetComponent<Text>();
        _imgFlag = _root.Find("ImgFlag").GetComponent<Image>();
        _txtItemName = _root.Find("TxtItemName").GetComponent<Text>();
        _propertyInfos = new UiboxerPropertyInfo[]
        {
            new UiboxerPropertyInfo(_root.Find("VitalityInfo"), PropertyType.Vitality),
            new UiboxerPropertyInfo(_root.Find("StrengthInfo"), PropertyType.Strength),
            new UiboxerPropertyInfo(_root.Find("StaminaInfo"), PropertyType.Stamina),
            new UiboxerPropertyInfo(_root.Find("SpeedInfo"), PropertyType.Speed)
        };
    }

    public void RefreshInfoInBoxerMenu(int boxerId)
    {
        ShowBoxer(boxerId);
        // Cleared so a glove or short name from an earlier menu doesn't stay on screen.
        _txtItemName.text = string.Empty;
    }

    public void RefreshInfoInGloveMenu(int boxerId, int gloveId)
    {
        ShowBoxer(boxerId);
        GloveContent content = ContentManager.Instance.FindContent<GloveContent>(gloveId, ContentManager.Instance.DicGlovesContents);
        _txtItemName.text = LanguageManager.Instance.GetValue(content.NameId);
    }

    public void RefreshInfoInShortMenu(int boxerId, int shortId)
    {
        ShowBoxer(boxerId);
        ShortContent content = ContentManager.Instance.FindContent<ShortContent>(shortId, ContentManager.Instance.DicShortsContents);
        _txtItemName.text = LanguageManager.Instance.GetValue(content.NameId);
    }

    private void ShowBoxer(int boxerId)
    {
        BoxerContent content = ContentManager.Instance.FindContent<BoxerContent>(boxerId, ContentManager.Instance.DicBoxerContents);
        // The name is taken from CnName as is, not through LanguageManager.
        _txtName.text = content.CnName;
        _imgFlag.sprite = UITools.LoadSprite(content.FlagIconPath);
        for (int i = 0; i < _propertyInfos.Length; i++)
        {
            _propertyInfos[i].RefreshInfo(content);
        }
    }
}
