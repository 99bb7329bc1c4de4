/*
 * Runs the recharge window, which lists money and energy purchase items taken from the content
 * table. On each show it makes one RechargeItem per table row under the matching section and keeps
 * it in a list. RecycleCom later recycles and clears that list. Showing and hiding can go through
 * PlayAnimDialogIn and PlayAnimDialogOut, whose out clip's end event calls Hide. The close button
 * calls Hide directly, after asking the ad manager for an interstitial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RechargeDialog : BaseDialog<RechargeDialog>
{
    #region Private Fields
    private const string ANIM_NAME_DIALOG_IN = "UIDialogIn";
    private const string ANIM_NAME_DIALOG_OUT = "UIDialogOut";

    private Text _txtTitle;
    private Text _txtMoneyTypeTitle;                    //金钱类型标题
    private Text _txtEnergyTypeTitle;                   //能量类型标题
    private Button _btnClose;                           //关闭按钮
    private Transform _moneyRechargeItemRoot;           //金钱类型的根目录
    private Transform _energyRechargeItemRoot;          //能量类型的根目录

    /// <summary>
    /// Items are added on every AfterShow and are removed only by RecycleCom, so each show adds a
    /// fresh set to what is still in the list.
    /// </summary>
    private List<RechargeItem> _listRechargeItems = new List<RechargeItem>();

    private Animation _anim;                            //界面显示动画
    /// <summary>
    /// A tip shown only when the ad manager allows it and the named switch is on.
    /// </summary>
    private GameObject _noAdTips;
    #endregion

    #region Public Methods

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
        _txtMoneyTypeTitle = PanelTran.Find("Window/Content/RechargeItemContent/MoneyRechageItemContent/TxtMoney").GetComponent<Text>();
        _txtEnergyTypeTitle = PanelTran.Find("Window/Content/RechargeItemContent/EneryRechageItemContent/TxtEnergy").GetComponent<Text>();
        _btnClose = PanelTran.Find("Window/Content/BtnClose").GetComponent<Button>();
        _moneyRechargeItemRoot = PanelTran.Find("Window/Content/RechargeItemContent/MoneyRechageItemContent");
        _energyRechargeItemRoot = PanelTran.Find("Window/Content/RechargeItemContent/EneryRechageItemContent");
        _noAdTips = PanelTran.Find("Window/Content/NoAdTips").gameObject;

        _anim = PanelTran.GetComponent<Animation>();

        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
        AnimationEventLoader loader = AnimationEventLoader.BuildBind(_anim);
        // Only the out clip gets an end event; the in clip needs no follow-up.
        loader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_DIALOG_OUT), 1, OnAnimDialogOutEnd);
    }

    /// <summary>
    /// 界面刷新
    /// </summary>
    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);

        //设置显示文本
        _txtTitle.text = LanguageManager.Instance.GetValue(1014001);
        _txtMoneyTypeTitle.text = LanguageManager.Instance.GetValue(1014002);
        _txtEnergyTypeTitle.text = LanguageManager.Instance.GetValue(1014003);

        ////设置充值列表数据
        ContentManager mgr = ContentManager.Instance;
        // Every row is turned into an item under the section root that matches its type.
        List<RechargeListContent> list = mgr.DataToList(mgr.DicRechargeListContents);
        for (int i = 0; i < list.Count; i++)
        {
            // Rows whose type is neither Money nor Energy are skipped and no item is made for
            // them.
            switch (list[i].RechargeItemType)
            {
                case RechargeItemType.Money:
                    _listRechargeItems.Add(CreateMoneyTypeItem(list[i]));
                    break;
                case RechargeItemType.Energy:
                    _listRechargeItems.Add(CreateEnergyTypeItem(list[i]));
                    break;
            }
        }

        // Both checks must pass; otherwise the tip is hidden, so a tip from an earlier show does
        // not carry over.
        if (LorroFenAdManager.Instance.IsShowAdTip() && LorroFenAdManager.Instance.CanShowSwich("removead"))
        {
            _noAdTips.SetActive(true);
        }
        else
        {
            _noAdTips.SetActive(false);
        }
    }

    private RechargeItem CreateMoneyTypeItem(RechargeListContent content)
    {
        // Parented to the money section; the energy version differs only in its root.
        RechargeItem item = new RechargeItem(UIComType.RechargeItem, _moneyRechargeItemRoot);
        item.SetCom(content);
        item.SetVisble(true);
        return item;
    }

    private RechargeItem CreateEnergyTypeItem(RechargeListContent content)
    {
        RechargeItem item = new RechargeItem(UIComType.RechargeItem, _energyRechargeItemRoot);
        item.SetCom(content);
        item.SetVisble(true);
        return item;
    }

    private static List<IAPItem> iapItems = new List<IAPItem>();

    /// <summary>
    /// 隐藏后执行
    /// </summary>
    public override void AfterHide()
    {
        base.AfterHide();
    }

    /// <summary>
    /// 回收组件
    /// </summary>
    public override void RecycleCom()
    {
        // Recycles every item made on show and then clears the list, so the next AfterShow starts
        // empty.
        base.RecycleCom();
        for (int i = 0; i < _listRechargeItems.Count; i++)
        {
            _listRechargeItems[i].Recycle();
        }
        _listRechargeItems.Clear();
    }

    /// <summary>
    /// anim in动画
    /// </summary>
    public void PlayAnimDialogIn()
    {
        // Show runs first so that the panel is active before the in clip plays.
        Show();
        _anim.Play(ANIM_NAME_DIALOG_IN);
    }

    /// <summary>
    /// anim out动画
    /// </summary>
    public void PlayAnimDialogOut()
    {
        // Hide is put off until the clip's end event calls OnAnimDialogOutEnd.
        _anim.Play(ANIM_NAME_DIALOG_OUT);
    }

    #region Private Methods
    /// <summary>
    /// anim out动画结束事件
    /// </summary>
    private void OnAnimDialogOutEnd()
    {
        Hide();
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnClick(Button btn)
    {
        if (btn == _btnClose)
        {
            // Asks for an interstitial ad before closing; the close itself does not wait for it.
            LorroFenAdManager.Instance.ShowInterstitial("main", false, null);
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            Hide();
        } 
    }
    #endregion
    #endregion
}
