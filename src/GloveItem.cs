/*
 * Drives one glove entry in the main menu glove list. Init finds its child widgets and wires three
 * buttons, and SetCom(JsonGloveInfo, MainMenuGloveSubDialog) fills in the name, icon, cost, unlock
 * text and up to three stats from the glove's content record. RefreshInfo picks one of four footer
 * states from ownership, unlock status and the current boxer's glove, and it runs again whenever
 * the sub dialog raises OnInfoChangeEvent. Clicks go back to the sub dialog as preview, buy or
 * select calls carrying the glove id, and OnChangePreviewEvent moves the highlight between items.
 * Init must run before SetCom, and Recycle removes both event subscriptions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GloveItem : BaseComponet {
    /// <summary>
    /// These are the four footer states that SetDiffBtnVisble applies. Buy, Select and Choosed each
    /// show a single widget, and Lock shows the pair of lock texts.
    /// </summary>
    private enum BtnType {
        Buy,
        Select,
        Choosed,
        Lock
    }
    /// <summary>
    /// This highlight is shown only while this glove is the one being previewed.
    /// </summary>
    private GameObject _goImgIsActive;
    private Image _imgIcon;
    private GameObject _goImgLock;
    private Text _txtCostMoney;
    private Text _txtName;
    private MultiImageButton _btnSelect;
    private Text _txtBtnSelect;
    private MultiImageButton _btnBuy;
    private Text _txtBtnBuy;
    private GameObject _goImgChoosed;
    private Button _btnChoose;
    /// <summary>
    /// These are three name and value text pairs, filled in a fixed stat order by
    /// ShowGloveProperty. The length of this array caps how many stats can be shown.
    /// </summary>
    private ItemPropertyInfo[] _itemPropertyInfoArray;
    private JsonGloveInfo _gloveInfo;
    private MainMenuGloveSubDialog _gloveSubDialog;
    private Text _txtUnlockTitle;
    private Text _txtlock;

    /// <summary>
    /// An equal RGB value gives a grey tint, used on the icon while the glove is not owned. Owned
    /// gloves are reset to white.
    /// </summary>
    private Color _colorIconLock = new Color(0.45490196f, 0.45490196f, 0.45490196f, 1);
    private Color _colorIconUnlock = Color.white;

    public GloveItem(UIComType type, Transform father)
        : base(type, father) {}

    public override void Init() {
        base.Init();
        // Paths are relative to the item root. If a child is missing, Find returns null and the
        // gameObject or GetComponent call after it throws.
        this._goImgIsActive = this.ComTran.Find("ImgIsActive").gameObject;
        this._imgIcon = this.ComTran.Find("ImgMask/ImgIcon").GetComponent<Image>();
        this._goImgLock = this.ComTran.Find("ImgMask/ImgLock").gameObject;
        this._txtCostMoney = this.ComTran.Find("ImgMask/ImgLock/TxtMoney").GetComponent<Text>();
        this._txtName = this.ComTran.Find("TxtName").GetComponent<Text>();
        this._btnSelect = this.ComTran.Find("BtnSelect").GetComponent<MultiImageButton>();
        this._txtBtnSelect = this.ComTran.Find("BtnSelect/TxtBtn").GetComponent<Text>();
        this._btnBuy = this.ComTran.Find("BtnBuy").GetComponent<MultiImageButton>();
        this._txtBtnBuy = this.ComTran.Find("BtnBuy/TxtBtn").GetComponent<Text>();
        this._goImgChoosed = this.ComTran.Find("ImgChoosed").gameObject;
        this._btnChoose = this.ComTran.Find("BtnChoose").GetComponent<Button>();
        this._txtlock = this.ComTran.Find("Txtlock").GetComponent<Text>();
        this._txtUnlockTitle = this.ComTran.Find("TxtlockTitle").GetComponent<Text>();

        this._itemPropertyInfoArray = new ItemPropertyInfo[3];
        Text txtProName_0 = this.ComTran.Find("TxtPropertyName_0").GetComponent<Text>();
        Text txtProName_1 = this.ComTran.Find("TxtPropertyName_1").GetComponent<Text>();
        Text txtProName_2 = this.ComTran.Find("TxtPropertyName_2").GetComponent<Text>();
        Text txtProValue_0 = this.ComTran.Find("TxtPropertyValue_0").GetComponent<Text>();
        Text txtProValue_1 = this.ComTran.Find("TxtPropertyValue_1").GetComponent<Text>();
        Text txtProValue_2 = this.ComTran.Find("TxtPropertyValue_2").GetComponent<Text>();
        this._itemPropertyInfoArray[0] = new ItemPropertyInfo(txtProName_0, txtProValue_0);
        this._itemPropertyInfoArray[1] = new ItemPropertyInfo(txtProName_1, txtProValue_1);
        this._itemPropertyInfoArray[2] = new ItemPropertyInfo(txtProName_2, txtProValue_2);

        // Listeners are cleared before they are added, so a repeated Init on a pooled item does
        // not stack handlers and fire one click twice.
        this._btnChoose.onClick.RemoveAllListeners();
        this._btnBuy.onClick.RemoveAllListeners();
        this._btnSelect.onClick.RemoveAllListeners();
        this._btnChoose.onClick.AddListener(this.OnClickToPreview);
        // Both footer buttons go through OnBtnClick, which tells them apart by reference.
        this._btnBuy.onClick.AddListener(() => { this.OnBtnClick(this._btnBuy); });
        this._btnSelect.onClick.AddListener(() => { this.OnBtnClick(this._btnSelect); });
    }

    /// <summary>
    /// This parameterless override only defers to the base class. The real filling happens in the
    /// overload below.
    /// </summary>
    public override void SetCom() {
        base.SetCom();
    }

    public void SetCom(JsonGloveInfo jsonGloveInfo,MainMenuGloveSubDialog gloveSubDialog) {
        this._gloveInfo = jsonGloveInfo;
        this._gloveSubDialog = gloveSubDialog;
        // The per-player JsonGloveInfo supplies the id and the state flags. The static content
        // found by that id supplies everything that is displayed.
        GloveContent gloveContent = ContentManager.Instance.FindContent<GloveContent>(this._gloveInfo.GloveId,ContentManager.Instance.DicGlovesContents);
        this._imgIcon.sprite = UITools.LoadSprite(gloveContent.IconPath);
        this._txtName.text = LanguageManager.Instance.GetValue(gloveContent.NameId);
        this._txtBtnSelect.text = LanguageManager.Instance.GetValue(1001014);
        this._txtBtnBuy.text = LanguageManager.Instance.GetValue(1001015);
        // The cost is appended to the localized prefix by plain string concatenation, so a prefix
        // P and a cost of 500 give P500.
        this._txtCostMoney.text = LanguageManager.Instance.GetValue(1001016) +gloveContent.Cost;

        this._txtUnlockTitle.text = LanguageManager.Instance.GetValue(1001030);
        // Only the club level and gift bag conditions write lock text. Club level inserts
        // UnlockParam into a format string. Any other condition leaves the label's previous text
        // in place.
        switch (gloveContent.UnlockCondition) {
            case UnlockCondition.ClubLv:
                this._txtlock.text = LanguageManager.Instance.GetValueToFormat(1001028,
                    new string[] { gloveContent.UnlockParam.ToString() });
                break;

            case UnlockCondition.GiftBag:
                this._txtlock.text = LanguageManager.Instance.GetValue(1001029);
                break;
        }

        this.ShowGloveProperty(gloveContent);
        // RefreshInfo reads _gloveInfo, so it must follow the assignment above. It runs once here
        // and again on each info change event.
        this.RefreshInfo();

        // Recycle removes both of these handlers. Until then, the dialog calls this item on every
        // preview change and info change.
        this._gloveSubDialog.OnChangePreviewEvent += this.RefreshClickChooseTips;
        this._gloveSubDialog.OnInfoChangeEvent += this.RefreshInfo;
    }

    /// <summary>
    /// Ownership is checked first, so an owned glove never shows Buy or Lock. Not owned and
    /// unlocked gives Buy, and not owned and locked gives Lock. Owned and worn by the current boxer
    /// gives Choosed, and owned otherwise gives Select.
    /// </summary>
    public void RefreshInfo() {
        if (!this._gloveInfo.IsOwn) {//没拥有
            this._goImgLock.SetActive(true);
            this._imgIcon.color = this._colorIconLock;
            if (this._gloveInfo.IsUnlock) {
                this.SetDiffBtnVisble(BtnType.Buy);
            }
            else {
                this.SetDiffBtnVisble(BtnType.Lock);
            }
        }
        else {//拥有
            this._goImgLock.SetActive(false);
            this._imgIcon.color = this._colorIconUnlock;
            // The current boxer's glove is read from save data each time this runs, not cached on
            // the item.
            if (SaveDataManager.Instance.CurBoxerInfo.GloveId ==this._gloveInfo.GloveId) {
                this.SetDiffBtnVisble(BtnType.Choosed);
            }
            else {
                this.SetDiffBtnVisble(BtnType.Select);
            }
        }
    }

    /// <summary>
    /// Stats are placed in the order vitality, strength, stamina, speed, and any stat of zero is
    /// skipped. Example: vitality 0, strength 5, stamina 3 and speed 2 fill slots 0 to 2 with
    /// strength, stamina and speed. If all four stats are nonzero, speed finds no free slot and is
    /// not shown.
    /// </summary>
    private void ShowGloveProperty(GloveContent content) {
        var proVit = content.Vitality;
        var proStre = content.Strength;
        var proSta = content.Stamina;
        var proSpeed = content.Speed;
        var showKeyIndex = 0;
        if (proVit != 0) {
            if (showKeyIndex < this._itemPropertyInfoArray.Length) {
                this._itemPropertyInfoArray[showKeyIndex].ShowTxt(PropertyType.Vitality,
                    proVit);
                showKeyIndex++;
            }
        }
        if (proStre != 0) {
            if (showKeyIndex < this._itemPropertyInfoArray.Length) {
                this._itemPropertyInfoArray[showKeyIndex].ShowTxt(PropertyType.Strength,
                    proStre);
                showKeyIndex++;
            }
        }
        if (proSta != 0) {
            if (showKeyIndex < this._itemPropertyInfoArray.Length) {
                this._itemPropertyInfoArray[showKeyIndex].ShowTxt(PropertyType.Stamina,
                    proSta);
                showKeyIndex++;
            }
        }

        if (proSpeed != 0) {
            if (showKeyIndex < this._itemPropertyInfoArray.Length) {
                this._itemPropertyInfoArray[showKeyIndex].ShowTxt(PropertyType.Speed,
                    proSpeed);
                showKeyIndex++;
            }
        }
        // Slots left over after the stats are filled get a zero value rather than being left
        // untouched. How a zero is drawn is up to ItemPropertyInfo.ShowTxt.
        for (int i = showKeyIndex; i < this._itemPropertyInfoArray.Length; i++) {
            this._itemPropertyInfoArray[i].ShowTxt(PropertyType.Vitality, 0);
        }
    }

    /// <summary>
    /// Each case sets all five widgets explicitly, so the result never depends on which state the
    /// item showed before.
    /// </summary>
    private void SetDiffBtnVisble(BtnType type) {
        switch (type) {
            case BtnType.Buy:
                this._btnBuy.gameObject.SetActive(true);
                this._btnSelect.gameObject.SetActive(false);
                this._goImgChoosed.SetActive(false);
                this._txtlock.gameObject.SetActive(false);
                this._txtUnlockTitle.gameObject.SetActive(false);
                break;
            case BtnType.Choosed:
                this._btnBuy.gameObject.SetActive(false);
                this._btnSelect.gameObject.SetActive(false);
                this._goImgChoosed.SetActive(true);
                this._txtlock.gameObject.SetActive(false);
                this._txtUnlockTitle.gameObject.SetActive(false);
                break;
            case BtnType.Select:
                this._btnBuy.gameObject.SetActive(false);
                this._btnSelect.gameObject.SetActive(true);
                this._goImgChoosed.SetActive(false);
                this._txtlock.gameObject.SetActive(false);
                this._txtUnlockTitle.gameObject.SetActive(false);
                break;
            case BtnType.Lock:
                this._btnBuy.gameObject.SetActive(false);
                this._btnSelect.gameObject.SetActive(false);
                this._goImgChoosed.SetActive(false);
                this._txtlock.gameObject.SetActive(true);
                this._txtUnlockTitle.gameObject.SetActive(true);
                break;
        }
    }

    #region event handle and response

    /// <summary>
    /// A tap on the item body asks the dialog to preview this glove. The highlight itself is set
    /// only by RefreshClickChooseTips.
    /// </summary>
    public void OnClickToPreview() {
        this._gloveSubDialog.PreviewGlove(this._gloveInfo.GloveId);
    }

    /// <summary>
    /// After the click sound, each button only forwards the glove id. This method checks neither
    /// ownership nor funds.
    /// </summary>
    public void OnBtnClick(Button btn) {
        if (btn == this._btnBuy) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick, 0f);
            this._gloveSubDialog.BuyGlove(this._gloveInfo.GloveId);
        }
        else if (btn == this._btnSelect) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick, 0f);
            this._gloveSubDialog.SelectGlove(this._gloveInfo.GloveId);
        }
    }

    /// <summary>
    /// Every subscribed item receives the previewed id. Each one shows its highlight only on a
    /// matching id and hides it otherwise, so at most one glove's highlight is visible.
    /// </summary>
    public void RefreshClickChooseTips(Int32 gloveId) {
        if (gloveId == this._gloveInfo.GloveId)
            this._goImgIsActive.SetActive(true);
        else
            this._goImgIsActive.SetActive(false);
    }
    #endregion

    #region override
    /// <summary>
    /// This assumes SetCom has run, since _gloveSubDialog is dereferenced here to remove the
    /// handlers it added.
    /// </summary>
    public override void Recycle() {
        base.Recycle();
        this._gloveSubDialog.OnChangePreviewEvent -= this.RefreshClickChooseTips;
        this._gloveSubDialog.OnInfoChangeEvent -= this.RefreshInfo;
    }
    #endregion
}
