/*
 * Shows a one-message notice. ShowInform opens the panel with Show(true) and then sets the text,
 * and the close button plays a click sound and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通知面板：显示一条消息，只有关闭按钮。
/// </summary>
public class InformDialog : BaseDialog<InformDialog>
{
    private Text _txtDes;
    private Button _btnClose;

    public override void Init()
    {
        base.Init();
        _txtDes = PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();
        _btnClose = PanelTran.Find("Window/Content/BtnClose").GetComponent<Button>();
        // The lambda passes the button so one handler can tell which button was clicked.
        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
    }

    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
    }

    /// <summary>
    /// 显示通知，并置于最上层
    /// </summary>
    public void ShowInform(string des)
    {
        Show(true);
        _txtDes.text = des;
    }

    private void OnBtnClick(Button btn)
    {
        if (btn == _btnClose)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            Hide();
        }
    }
}
