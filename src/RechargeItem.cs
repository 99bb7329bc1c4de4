/*
 * Shows one recharge offer and starts its purchase. SetCom fills in the icons, title, prices and
 * item count from a RechargeListContent row. When the buy button is clicked, the handler asks
 * LorroFenAdManager whether the pay_estimate switch allows it. If the switch is off, it shows an
 * inform message and stops. Otherwise it looks up the pay product by the row's
 * LorroFenPayProductId and hands that product's id, name, description and price to InPurchasing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RechargeItem : BaseComponet {
    private Text _txtName;
    private Text _txtPrice;
    private Text _txtSpeculativePrice;
    private Text _txtItemNum;
    private Image _imgIcon;
    private Image _imgItemIcon;
    private MultiImageButton _btnBuy;
    private Text _txtBtnBuy;

    private RechargeListContent _contentData;

    public RechargeItem(UIComType type, Transform father) : base(type, father) {
    }

    public override void Init() {
        base.Init();
        this._txtName = this.ComTran.Find("TxtName").GetComponent<Text>();
        this._txtPrice = this.ComTran.Find("TxtPrice").GetComponent<Text>();
        this._txtSpeculativePrice = this.ComTran.Find("TxtPrice/TxtOriginalPrice").GetComponent<Text>();
        this._txtItemNum = this.ComTran.Find("TxtPrice/TxtNumber").GetComponent<Text>();
        this._imgIcon = this.ComTran.Find("Img").GetComponent<Image>();
        this._imgItemIcon = this.ComTran.Find("TxtPrice/TxtNumber/Img").GetComponent<Image>();
        this._btnBuy = this.ComTran.Find("BtnBuy").GetComponent<MultiImageButton>();
        this._txtBtnBuy = this.ComTran.Find("BtnBuy/TxtBtn").GetComponent<Text>();
        this._btnBuy.onClick.RemoveAllListeners();
        this._btnBuy.onClick.AddListener(() => { this.OnBtnClick(this._btnBuy); });
    }

    public void SetCom(RechargeListContent content) {
        this._contentData = content;
        this._imgIcon.sprite = UITools.LoadSprite(this._contentData.IconPath);
        this._imgItemIcon.sprite = UITools.LoadSprite(this._contentData.ItemIconPath);
        this._txtName.text =  LanguageManager.Instance.GetValue(this._contentData.TitleId);
        this._txtBtnBuy.text = LanguageManager.Instance.GetValue(1014004);
        // Both prices are shown exactly as the stored strings, so any currency sign or formatting
        // must already be in the content data.
        this._txtSpeculativePrice.text = this._contentData.InLandSpeculativePrice;
        this._txtPrice.text = this._contentData.InLandPrice;
        this._txtItemNum.text = this._contentData.ItemCount.ToString();
    }

    public override void Recycle() {
        base.Recycle();
    }

    #region event handle and response

    private void OnBtnClick(MultiImageButton btn) {
        if (btn == this._btnBuy) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick, 0f);
            // The switch check comes before the product lookup, so a closed switch never reaches
            // the purchase call.
            if (!LorroFenAdManager.Instance.CanShowSwich("pay_estimate")) {
                InformDialog.Instance.ShowInform(LanguageManager.Instance.GetValue(1022001));
                return;
            }
            // The product details come from a separate pay product table keyed by the row's id,
            // not from the recharge row itself.
            LorroFenPayProductContent payProduct = UtilsTools.FindLorroFenPayProductContent(this._contentData.LorroFenPayProductId);
            LorroFenAdManager.Instance.InPurchasing(payProduct.ProductId, payProduct.ProductName, payProduct.ProductDes, payProduct.Price);
        }
    }

    #endregion
}
