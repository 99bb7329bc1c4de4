/*
 * Init finds the panel's texts, buttons and Animation by path and wires clicks and animation-end
 * events. AfterShow fills localized texts and the price, and subscribes to VIP activation;
 * AfterHide removes that subscription. PlayAnimIn shows the panel and starts the in clip. The
 * close button only plays the out clip, and hiding waits for that clip's end event. Buying hands
 * the product to the billing manager and leaves the button to be updated by the activation event.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 超级明星俱乐部（VIP）礼包面板；已是VIP时购买按钮不可用。
/// </summary>
public class VipDialog : BaseDialog<VipDialog>
{
    private const string ANIM_NAME_DIALOG_IN = "UI_SuperStarClub_In";
    private const string ANIM_NAME_DIALOG_OUT = "UI_SuperStarClub_Out";
    private const string ANIM_NAME_STAND_BY = "UI_SuperStarClub_Standbys";
    // VIP礼包的计费商品Id
    private const int VIP_PRODUCT_ID = 1005;

    private Text _txtTitle;
    private Text _txtDesTop;
    private Text _txtDesBottom;
    private Button _btnClose;
    private MultiImageButton _btnJoin;
    private Text _txtBtnJoin;
    private Text _txtPrice;
    private Animation _anim;

    public override void Init()
    {
        base.Init();
        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
        _txtDesTop = PanelTran.Find("Window/Content/TxtInfo1").GetComponent<Text>();
        _txtDesBottom = PanelTran.Find("Window/Content/TxtInfo2").GetComponent<Text>();
        _btnClose = PanelTran.Find("Window/Content/BtnClose").GetComponent<Button>();
        _btnJoin = PanelTran.Find("Window/Content/BtnJoin").GetComponent<MultiImageButton>();
        _txtBtnJoin = PanelTran.Find("Window/Content/BtnJoin/TxtBtn").GetComponent<Text>();
        _txtPrice = PanelTran.Find("Window/Content/TxtPrice").GetComponent<Text>();
        _anim = PanelTran.GetComponent<Animation>();

        // Both listeners route to OnBtnClick, which tells the buttons apart by reference.
        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
        _btnJoin.onClick.AddListener(() => { OnBtnClick(_btnJoin); });

        // 入场结束后循环待机，退场结束后隐藏
        AnimationEventLoader animLoader = AnimationEventLoader.BuildBind(_anim);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_DIALOG_IN), 1, OnAnimInEndCallBack);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_DIALOG_OUT), 1, OnAnimOutEndCallBack);
    }

    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        _txtTitle.text = LanguageManager.Instance.GetValue(1026001);
        _txtDesTop.text = LanguageManager.Instance.GetValue(1026002);
        _txtDesBottom.text = LanguageManager.Instance.GetValue(1026003);
        // The currency sign is fixed in code and Price is appended as stored, so a row price of 30
        // shows as ￥30.
        _txtPrice.text = "￥" + UtilsTools.FindLorroFenPayProductContent(VIP_PRODUCT_ID).Price;
        // Run once now so the button matches the saved VIP state before any purchase happens.
        RefreshVipBtnState();
        // 购买成功激活VIP时刷新按钮，AfterHide中移除
        SaveDataManager.Instance.OnVipActivateEvent += RefreshVipBtnState;
    }

    public override void AfterHide()
    {
        base.AfterHide();
        // Without this removal, each showing would add another handler, and a hidden panel would
        // keep being refreshed.
        SaveDataManager.Instance.OnVipActivateEvent -= RefreshVipBtnState;
    }

    public void PlayAnimIn()
    {
        // Show comes first so the panel is visible when the in clip starts.
        Show();
        _anim.Play(ANIM_NAME_DIALOG_IN);
    }

    private void OnAnimInEndCallBack()
    {
        _anim.Play(ANIM_NAME_STAND_BY);
    }

    private void OnAnimOutEndCallBack()
    {
        // This is the only place the panel hides. The close button never calls Hide directly.
        Hide();
    }

    //刷新按钮状态
    public void RefreshVipBtnState()
    {
        if (SaveDataManager.Instance.IsVip)
        {
            _txtBtnJoin.text = LanguageManager.Instance.GetValue(1026005);
            // Disabling the button is not the only guard: OnBtnClick checks IsVip again.
            _btnJoin.interactable = false;
        }
        else
        {
            _txtBtnJoin.text = LanguageManager.Instance.GetValue(1026004);
            _btnJoin.interactable = true;
        }
    }

    private void OnBtnClick(Button btn)
    {
        UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
        if (btn == _btnClose)
        {
            _anim.Play(ANIM_NAME_DIALOG_OUT);
        }
        else if (btn == _btnJoin)
        {
            // Checked again even though the button is disabled for VIPs, so the purchase call
            // never runs for a VIP.
            if (SaveDataManager.Instance.IsVip)
            {
                return;
            }
            //评估计费 关闭
            if (!LorroFenAdManager.Instance.CanShowSwich("pay_estimate"))
            {
                // When the pay_estimate switch is off, an inform dialog appears instead, no
                // purchase starts, and this panel stays open.
                BaseDialog<InformDialog>.Instance.ShowInform(LanguageManager.Instance.GetValue(1022001));
                return;
            }
            // 是否到账由计费回调决定（激活VIP）
            LorroFenPayProductContent p = UtilsTools.FindLorroFenPayProductContent(VIP_PRODUCT_ID);
            // Id, name, description and price all come from the same product row as the displayed
            // price.
            LorroFenAdManager.Instance.InPurchasing(p.ProductId, p.ProductName, p.ProductDes, p.Price);
        }
    }
}
