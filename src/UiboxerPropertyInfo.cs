/*
 * Drives one boxer stat row. The constructor binds the name text, fill bar and value text under a
 * given root for one PropertyType. RefreshInfo takes that stat's localized name and value from a
 * BoxerContent and draws them against a fixed maximum of 500.
 */
using UnityEngine;
using UnityEngine.UI;

public enum PropertyType
{
    Vitality = 0,
    Strength = 1,
    Stamina = 2,
    Speed = 3
}

public class UiboxerPropertyInfo
{
    private const string COLOR_PROPERTY = "#DE542AFF";
    private Text _txtPropertyName;
    private Image _imgValueBar;
    private Text txtPropertyValue;
    private PropertyType _propertyType;
    public UiboxerPropertyInfo(Transform root, PropertyType propertyType)
    {
        _propertyType = propertyType;
        _imgValueBar = root.Find("Img_ValueBar").GetComponent<Image>();
        txtPropertyValue = root.Find("Txt_Value").GetComponent<Text>();
        _txtPropertyName = root.Find("Txt_Title").GetComponent<Text>();
    }

    public void RefreshInfo(BoxerContent boxerContent)
    {
        // A type outside the four cases leaves the row unchanged.
        switch (_propertyType)
        {
            case PropertyType.Vitality://体力
                _txtPropertyName.text = LanguageManager.Instance.GetValue(1001002);

                SetInfo(boxerContent.Vitality);
                break;
            case PropertyType.Strength://力量
                _txtPropertyName.text = LanguageManager.Instance.GetValue(1001001);
                SetInfo(boxerContent.Strength);
                break;
            case PropertyType.Stamina://耐力
                _txtPropertyName.text = LanguageManager.Instance.GetValue(1001003);
                SetInfo(boxerContent.Stamina);
                break;
            case PropertyType.Speed://速度
                _txtPropertyName.text = LanguageManager.Instance.GetValue(1001004);

                SetInfo(boxerContent.Speed);
                break;
        }
    }

    private void SetInfo(float propertyValue)
    {
        // A value of 250 gives a fill of 0.5. Image.fillAmount is clamped to 0..1, so values above
        // 500 show a full bar while the text still shows the real number.
        _imgValueBar.fillAmount = propertyValue / 500f;
        string colorValue = UITools.SetTxtContentColor(COLOR_PROPERTY, propertyValue.ToString());
        txtPropertyValue.text = LanguageManager.Instance.GetValueToFormat(3001005, new string[] { colorValue, 500.ToString() });
    }
}
