/*
 * Fills one name/value text pair for a stat bonus, looking up the name by a language Id chosen per
 * property type.
 */
using UnityEngine.UI;

/// <summary>
/// 商品条目中的一条属性加成（名称 + 数值）；数值为0时两段文字都清空。
/// </summary>
public class ItemPropertyInfo
{
    private Text _txtName;
    private Text _txtValue;

    public ItemPropertyInfo(Text txtName, Text txtValue)
    {
        _txtName = txtName;
        _txtValue = txtValue;
    }

    public void ShowTxt(PropertyType type, int value)
    {
        // Zero means no bonus, so the pair is blanked and no name lookup happens.
        if (value == 0)
        {
            _txtName.text = string.Empty;
            _txtValue.text = string.Empty;
            return;
        }
        // A type outside the four cases leaves the previous name text in place, while the value
        // still updates.
        switch (type)
        {
            case PropertyType.Vitality://体力
                _txtName.text = LanguageManager.Instance.GetValue(1001002);
                break;
            case PropertyType.Strength://力量
                _txtName.text = LanguageManager.Instance.GetValue(1001001);
                break;
            case PropertyType.Stamina://耐力
                _txtName.text = LanguageManager.Instance.GetValue(1001003);
                break;
            case PropertyType.Speed://速度
                _txtName.text = LanguageManager.Instance.GetValue(1001004);
                break;
        }
        // 带符号显示，例如 +5、-3
        _txtValue.text = value.ToString("+0;-0");
    }
}
