/*
 * Shows a generic tip dialog that each public method fills through ShowTips with a localized
 * message, an optional icon, the OK button's label and two callbacks. Init finds the child widgets
 * by path and wires both buttons to OnBtnClick. The shortage tips send OK to the advertisement or
 * recharge dialog, while the others only close and may pass a close callback. Each ShowTips call
 * replaces the previous callbacks, so only the latest tip's handlers run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通用提示框：一条提示语，可带物品图标；确定按钮按提示类型前往充值或广告面板，关闭时回调调用者。
/// </summary>
public class TipsDialog : BaseDialog<TipsDialog>
{
    public delegate void OnClickHandle();

    private Text _txtTitle;
    private Text _txtDes;
    private Image _imgIcon;
    private MultiImageButton _btnOk;
    private Text _txtBtnOk;
    private Button _btnClose;

    // 确定按钮的去向（充值/广告），为空时只关闭
    private OnClickHandle _onBtnOkHandle;
    // 关闭时的回调，每次提示都会替换
    private OnClickHandle _onCloseHandle;

    public override void Init()
    {
        base.Init();
        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
        _txtDes = PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();
        _imgIcon = PanelTran.Find("Window/Content/ImgIcon").GetComponent<Image>();
        _btnOk = PanelTran.Find("Window/Content/BtnOk").GetComponent<MultiImageButton>();
        _txtBtnOk = PanelTran.Find("Window/Content/BtnOk/TxtBtn").GetComponent<Text>();
        _btnClose = PanelTran.Find("Window/Content/BtnClose").GetComponent<Button>();
        _btnOk.onClick.AddListener(() => { OnBtnClick(_btnOk); });
        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
    }

    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
    }

    #region 提示
    /// <summary>
    /// 体力不足，前往广告面板看视频领体力
    /// </summary>
    public void BuyEnergyTips()
    {
        // The OK callback opens the advertisement dialog after this tip has closed; no close
        // callback is passed.
        ShowTips(LanguageManager.Instance.GetValue(1005005), null, 1005003,
            () =>
            {
                BaseDialog<AdvertisementDialog>.Instance.PlayAnimDialogIn();
                BaseDialog<AdvertisementDialog>.Instance.SetHierarchy(true);
            }, null);
    }

    /// <summary>
    /// 金币不足，前往充值面板
    /// </summary>
    public void BuyMoneyTips()
    {
        ShowTips(LanguageManager.Instance.GetValue(1005004), null, 1005003,
            () =>
            {
                BaseDialog<RechargeDialog>.Instance.PlayAnimDialogIn();
                BaseDialog<RechargeDialog>.Instance.SetHierarchy(true);
            }, null);
    }

    public void ShowBuySuccessTips(string iconPath)
    {
        ShowTips(LanguageManager.Instance.GetValue(1005006), iconPath, 1005002, null, null);
    }

    public void ShowCompetitionCostNoEnoughTips()
    {
        ShowTips(LanguageManager.Instance.GetValue(1005007), null, 1005002, null, null);
    }

    public void ShowMoneyNoEnouoghTips()
    {
        ShowTips(LanguageManager.Instance.GetValue(1005010), null, 1005002, null, null);
    }

    /// <summary>
    /// 每日奖励（金币）
    /// </summary>
    public void ShowDayAwardTips(int count, OnClickHandle onCloseHandle)
    {
        UISounds.Instance.PlaySound(UISounds.UISoundType.GetItem);
        // The count is passed as text to fill the message's {0}.
        ShowTips(LanguageManager.Instance.GetValueToFormat(1005008, count.ToString()), UtilsTools.MoneyIconPath, 1005002, null, onCloseHandle);
    }

    public void ShowGetItemTips(string iconPath, string itemName, int count, OnClickHandle onCloseHandle)
    {
        UISounds.Instance.PlaySound(UISounds.UISoundType.GetItem);
        // The item name fills {0} and the count fills {1}.
        ShowTips(LanguageManager.Instance.GetValueToFormat(1005009, itemName, count.ToString()), iconPath, 1005002, null, onCloseHandle);
    }
    #endregion

    /// <summary>
    /// iconPath为空时隐藏图标；新的提示替换上一条的文字和回调
    /// </summary>
    private void ShowTips(string des, string iconPath, int btnOkTextId, OnClickHandle onBtnOkHandle, OnClickHandle onCloseHandle)
    {
        Show(true);
        _txtTitle.text = LanguageManager.Instance.GetValue(1005001);
        _txtDes.text = des;
        _txtBtnOk.text = LanguageManager.Instance.GetValue(btnOkTextId);
        // Only null hides the icon; any non-null path shows it and loads its sprite.
        _imgIcon.gameObject.SetActive(iconPath != null);
        if (iconPath != null)
        {
            _imgIcon.sprite = UITools.LoadSprite(iconPath);
        }
        // Stored last, overwriting any handlers left from a tip that is still open, so those
        // handlers no longer run.
        _onBtnOkHandle = onBtnOkHandle;
        _onCloseHandle = onCloseHandle;
    }

    private void OnBtnClick(Button btn)
    {
        UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
        // The close button never triggers the OK action, but both buttons run the close callback.
        OnClickHandle onBtnOk = btn == _btnOk ? _onBtnOkHandle : null;
        // Both handlers are copied into locals, so a callback that shows a new tip and replaces
        // the fields can't change what runs for this click.
        OnClickHandle onClose = _onCloseHandle;
        // 先关闭再回调，回调里可以再弹出新的提示
        Hide();
        // When both are set, the close callback runs before the OK action.
        if (onClose != null) onClose();
        if (onBtnOk != null) onBtnOk();
    }
}
