/*
 * A two-button confirmation box. A caller opens it through either SetMakeSureText overload, which
 * shows the panel, fills the description, title and button labels, and stores one callback per
 * button. A click on either button plays the click sound, hides the box and then runs that
 * button's stored callback. Init must have run first, because it resolves every Text and button by
 * its path under PanelTran.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeSureDialog : BaseDialog<MakeSureDialog>
{
    /// <summary>
    /// Callback type for both buttons; it takes no arguments and returns nothing.
    /// </summary>
    public delegate void OnBtnClickHandle();
    /// <summary>
    /// Every SetMakeSureText call overwrites both callbacks, so a button press runs the handlers of
    /// the latest call only.
    /// </summary>
    private OnBtnClickHandle _onBtnYesHandle;
    private OnBtnClickHandle _onBtnNoHandle;
    private Text _txtTitle;
    private Text _txtDes;
    private Text _txtBtnYes;
    private Text _txtBtnNo;
    private MultiImageButton _btnYes;
    private MultiImageButton _btnNo;
    /// <summary>
    /// Listeners are added once here. AddListener does not drop duplicates, so running Init again
    /// would make each click call its handler twice.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
        _txtDes = PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();
        _txtBtnYes = PanelTran.Find("Window/Content/BtnYes/TxtBtn").GetComponent<Text>();
        _txtBtnNo = PanelTran.Find("Window/Content/BtnNo/TxtBtn").GetComponent<Text>();
        _btnYes = PanelTran.Find("Window/Content/BtnYes").GetComponent<MultiImageButton>();
        _btnNo = PanelTran.Find("Window/Content/BtnNo").GetComponent<MultiImageButton>();
        _btnYes.onClick.AddListener(OnBtnYesClick);
        _btnNo.onClick.AddListener(OnBtnNoClick);
    }

    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
    }
    public override void AfterHide()
    {
        base.AfterHide();
    }
    /// <summary>
    /// 设置提示语句（默认“是”、“否”）
    /// </summary>
    public void SetMakeSureText(string des, OnBtnClickHandle btnYesHandle, OnBtnClickHandle btnNoHandle)
    {
        Show();
        _txtDes.text = des;
        _txtTitle.text = LanguageManager.Instance.GetValue(1011001);
        _txtBtnYes.text = LanguageManager.Instance.GetValue(1011002);
        _txtBtnNo.text = LanguageManager.Instance.GetValue(1011003);
        _onBtnYesHandle = btnYesHandle;
        _onBtnNoHandle = btnNoHandle;
        SetHierarchy(true);
    }
    /// <summary>
    /// 设置提示语句（自定义“是”、“否”）
    /// </summary>
    public void SetMakeSureText(string des, string btnYesTxt, string btnNoText, OnBtnClickHandle btnYesHandle, OnBtnClickHandle btnNoHandle)
    {
        // Works like the other overload, except that the button labels come from the caller
        // instead of localized keys. The title is still localized.
        Show();
        _txtDes.text = des;
        _txtTitle.text = LanguageManager.Instance.GetValue(1011001);
        _txtBtnYes.text = btnYesTxt;
        _txtBtnNo.text = btnNoText;
        _onBtnYesHandle = btnYesHandle;
        _onBtnNoHandle = btnNoHandle;
        SetHierarchy(true);
    }
    private void OnBtnYesClick()
    {
        UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
        // Hide runs before the handler, so a handler that opens the box again with new texts keeps
        // it shown. A null handler is allowed; the button then only closes the box.
        Hide();
        if (_onBtnYesHandle != null) _onBtnYesHandle();
    }
    private void OnBtnNoClick()
    {
        UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
        Hide();
        if (_onBtnNoHandle != null) _onBtnNoHandle();
    }
}
