/*
 * Offers a one-time purchase whose owned state is the save flag IsHasBuyZombieBag. Init wires both
 * buttons and writes fixed price texts. AfterShow fills the localized texts and sets the buy
 * button state. A buy click does nothing if the item is owned. It stops with a message if the
 * pay_estimate switch is off. Otherwise it looks up product 1006, starts a purchase with its data
 * and asks the main menu to show its zombie entry. Close hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombieDialog : BaseDialog<ZombieDialog>
{
    private Text _txtTitle;
    private Text _txtDesTop;
    private Text _txtDesBottom;

    private Button _btnClose;

    private Text _txtNoAdName;
    private Text _txtNoAdDesInfo;

    private MultiImageButton _btnBuy;
    private Text _txtBtnBuy;
    private Text _txtOriginalPrice;
    private Text _txtPrice;

    public ZombieDialog()
    {
    }
    public override void Init()
    {
        base.Init();

        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
        _txtDesTop = PanelTran.Find("Window/Content/TxtInfo1").GetComponent<Text>();
        _txtDesBottom = PanelTran.Find("Window/Content/TxtInfo2").GetComponent<Text>();

        _btnClose = PanelTran.Find("Window/Content/BtnClose").GetComponent<Button>();

        _txtNoAdName = PanelTran.Find("Window/Content/ItemNoAdv/TxtName").GetComponent<Text>();
        _txtNoAdDesInfo = PanelTran.Find("Window/Content/ItemNoAdv/TxtInfo").GetComponent<Text>();

        _btnBuy = PanelTran.Find("Window/Content/BtnJoin").GetComponent<MultiImageButton>();
        _txtBtnBuy = PanelTran.Find("Window/Content/BtnJoin/TxtBtn").GetComponent<Text>();

        _txtOriginalPrice = PanelTran.Find("Window/Content/TxtPrice/TxtOriginalPrice").GetComponent<Text>();
        _txtPrice = PanelTran.Find("Window/Content/TxtPrice").GetComponent<Text>();

		// Prices are written once here, not in AfterShow, so they stay the same for the dialog's
		// whole life.
		_txtOriginalPrice.text = "￥96.00";
		_txtPrice.text = "￥48.00";

        // _btnBuy is passed to a Button parameter, so MultiImageButton derives from Button. Both
        // clicks go through the one handler.
        _btnBuy.onClick.AddListener(() => { OnBtnClick(_btnBuy); });
        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
    }

    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);

        _txtTitle.text = LanguageManager.Instance.GetValue(1023001);
        _txtDesTop.text = LanguageManager.Instance.GetValue(1023002);
        _txtDesBottom.text = LanguageManager.Instance.GetValue(1023007);
        _txtNoAdName.text = LanguageManager.Instance.GetValue(1023003);
        _txtNoAdDesInfo.text = LanguageManager.Instance.GetValue(1023004);

        // The button state is set on each show. Unlike SuperPackageOrAdvDialog, nothing here
        // re-runs it while the dialog stays open.
        RefreshZombieBtnState();
    }

    public override void AfterHide()
    {
        base.AfterHide();
    }

    //刷新按钮状态
    public void RefreshZombieBtnState()
    {
        // Only the value 1 counts as bought. Any other value leaves the button active with the buy
        // label.
        if (SaveDataManager.Instance.IsHasBuyZombieBag == 1)
        {
            _txtBtnBuy.text = LanguageManager.Instance.GetValue(1023006);
            _btnBuy.interactable = false;
        }
        else
        {
            _txtBtnBuy.text = LanguageManager.Instance.GetValue(1023005);
            _btnBuy.interactable = true;
        }
    }

    void OnBtnClick(Button btn)
    {
        if (btn == _btnBuy)
        {   ///购买
            Debug.Log("购买");
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            // Already bought: only the log and click sound happen.
            if (SaveDataManager.Instance.IsHasBuyZombieBag == 1)
            {
                return;
            }

            //评估计费 关闭
            if (!LorroFenAdManager.Instance.CanShowSwich("pay_estimate"))
            {
                BaseDialog<InformDialog>.Instance.ShowInform(LanguageManager.Instance.GetValue(1022001));
                return;
            }

            ///购买
            LorroFenPayProductContent p = UtilsTools.FindLorroFenPayProductContent(1006);
            LorroFenAdManager.Instance.InPurchasing(p.ProductId, p.ProductName, p.ProductDes, p.Price);

			//如果购买未成功的话，此处以显性方式提醒一下player需要主动去购买
			BaseDialog<MainMenuDialog>.Instance.ShowZombie();
        }
        else if (btn == _btnClose)
        {
            BaseDialog<ZombieDialog>.Instance.Hide();
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
        }
    }
}
