/*
 * Renders one selectable entry in MainMenuShortSubDialog. Init caches the children, builds three
 * name/value property slots and wires the buttons. SetCom(info, dialog) must follow Init: it loads
 * the static content for ShortId, fills the icon, name, price, lock text and properties, sets the
 * button state, and subscribes to the dialog's preview and info-change events, which Recycle
 * removes again. RefreshInfo picks one of four visual states from IsOwn, IsUnlock and the current
 * boxer's ShortId. Clicks never change the state here; they pass the ShortId to the dialog for
 * preview, buy or select.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShortItem:BaseComponet {

    /// <summary>
    /// Each RGB channel is 116/255, about 0.455, a mid grey applied to the icon while the item is
    /// not owned.
    /// </summary>
    private Color _colorIconLock = new Color(116f / 255f, 116f / 255f, 116f / 255f, 1); // Short图标灰色
	private Color _colorIconUnlock = Color.white;         // Short图标白色

	/// <summary>
	/// The highlight that RefreshClickChooseTips switches on only for the previewed item.
	/// </summary>
	private GameObject _goImgIsActive;
    // Dlg_Mmsd_Short_Info
	private Image _imgIcon;
	private GameObject _goImgLock;
	private Text _txtCostMoney;
	private Text _txtName;
    private MultiImageButton _btnSelect;             // 选择按钮
    private Text _txtBtnSelect;
    private MultiImageButton _btnBuy;                // 购买按钮
    private Text _txtBtnBuy;
    private GameObject _goImgChoosed;                // "已选"图标
    private Button _btnChoose;
    // end
    private ItemPropertyInfo[] _itemPropertyInfoArray;  // 包括力量，活力等数值

    private JsonShortInfo _shortInfo;
    private MainMenuShortSubDialog _shortSubDialog;

    //解锁形象时提示文字
    private Text _txtUnlockTitle;
    private Text _txtLock;

    /// <summary>
    /// Drives SetDiffBtnVisble; each value stands for one combination of visible widgets, not a
    /// single button.
    /// </summary>
    private enum BtnType {
        Buy,      // 购买按钮
        Select,   // 选择按钮
        Choosed,  // 已选按钮
        Lock,   // 未解锁按钮
    }

    public ShortItem(UIComType type, Transform father) : base(type, father) {

    }

    public override void Init()
    {
        base.Init();

        _goImgIsActive = ComTran.Find("ImgIsActive").gameObject;
        _imgIcon = ComTran.Find("ImgMask/ImgIcon").GetComponent<Image>();
        _goImgLock = ComTran.Find("ImgMask/ImgLock").gameObject;
        _txtCostMoney = ComTran.Find("ImgMask/ImgLock/TxtMoney").GetComponent<Text>();
        _txtName = ComTran.Find("TxtName").GetComponent<Text>();
        _btnSelect = ComTran.Find("BtnSelect").GetComponent<MultiImageButton>();
        _txtBtnSelect = ComTran.Find("BtnSelect/TxtBtn").GetComponent<Text>();
        _btnBuy = ComTran.Find("BtnBuy").GetComponent<MultiImageButton>();
        _txtBtnBuy = ComTran.Find("BtnBuy/TxtBtn").GetComponent<Text>();
        _goImgChoosed = ComTran.Find("ImgChoosed").gameObject;
        _btnChoose = ComTran.Find("BtnChoose").GetComponent<Button>();
        _txtUnlockTitle = ComTran.Find("TxtlockTitle").GetComponent<Text>();
        _txtLock = ComTran.Find("Txtlock").GetComponent<Text>();

        // Each slot pairs a property name Text with its value Text, found by matching index
        // suffix.
        _itemPropertyInfoArray = new ItemPropertyInfo[3];
        var _p_0_T = ComTran.Find("TxtPropertyName_0").GetComponent<Text>();
        var _p_1_T = ComTran.Find("TxtPropertyName_1").GetComponent<Text>();
        var _p_2_T = ComTran.Find("TxtPropertyName_2").GetComponent<Text>();
        var _v_0_T = ComTran.Find("TxtPropertyValue_0").GetComponent<Text>();
        var _v_1_T = ComTran.Find("TxtPropertyValue_1").GetComponent<Text>();
        var _v_2_T = ComTran.Find("TxtPropertyValue_2").GetComponent<Text>();

        _itemPropertyInfoArray[0] = new ItemPropertyInfo(_p_0_T, _v_0_T);
        _itemPropertyInfoArray[1] = new ItemPropertyInfo(_p_1_T, _v_1_T);
        _itemPropertyInfoArray[2] = new ItemPropertyInfo(_p_2_T, _v_2_T);

        // Clearing the script-added listeners first means running Init again does not stack a
        // second handler on each button.
        _btnChoose.onClick.RemoveAllListeners();
        _btnBuy.onClick.RemoveAllListeners();
        _btnSelect.onClick.RemoveAllListeners();

        _btnChoose.onClick.AddListener(OnClickToPreview);
        _btnBuy.onClick.AddListener(() => {
            OnBtnClick(_btnBuy);
        });
        _btnSelect.onClick.AddListener(() => {
            OnBtnClick(_btnSelect);
        });
    }

    /// <summary>
    /// Only forwards to the base; the data binding happens in the two-argument overload.
    /// </summary>
    public override void SetCom()
    {
        base.SetCom();
    }

    public void SetCom(JsonShortInfo jsonShortInfo, MainMenuShortSubDialog shortSubDialog) {
        this._shortInfo = jsonShortInfo;
        this._shortSubDialog = shortSubDialog;

        // Static data comes from ContentManager, keyed by ShortId; _shortInfo supplies only the
        // dynamic fields used in RefreshInfo.
        ShortContent content = ContentManager.Instance.FindContent<ShortContent>(_shortInfo.ShortId, ContentManager.Instance.DicShortsContents);
        _imgIcon.sprite = UITools.LoadSprite(content.IconPath);
        _txtName.text = LanguageManager.Instance.GetValue(content.NameId);

        _txtBtnSelect.text = LanguageManager.Instance.GetValue(1001014);
        _txtBtnBuy.text = LanguageManager.Instance.GetValue(1001015);
        // The price text is the localized prefix concatenated with the numeric cost.
        _txtCostMoney.text = LanguageManager.Instance.GetValue(1001016) + content.Cost;
        _txtUnlockTitle.text = LanguageManager.Instance.GetValue(1001030);
        // Only ClubLv and GiftBag set _txtLock; any other condition leaves its previous text in
        // place. ClubLv formats UnlockParam into its message.
        switch (content.UnlockCondition) {
            case UnlockCondition.ClubLv:
                _txtLock.text = LanguageManager.Instance.GetValueToFormat(1001028,content.UnlockParam.ToString());
                break;
            case UnlockCondition.GiftBag:
                _txtLock.text = LanguageManager.Instance.GetValue(1001029);
                break;
        }

        ShowShortProperty(content);
        RefreshInfo();


        // Each SetCom adds handlers and Recycle removes them, so each SetCom should be paired with
        // one Recycle. Binding twice without Recycle would run each refresh twice.
        _shortSubDialog.OnChangePreviewEvent += RefreshClickChooseTips;
        _shortSubDialog.OnInfoChangeEvent += RefreshInfo;
    }

    /// <summary>
    /// 刷新购买状态提示
    /// </summary>
    public void RefreshInfo() {
        // Not owned gives Buy if unlocked, otherwise Lock; owned gives Choosed if it matches the
        // current boxer's ShortId, otherwise Select. The grey tint and lock overlay follow
        // ownership alone.
        if(_shortInfo.IsOwn == false) { // 未购买过此称号
            _goImgLock.SetActive(true);
            _imgIcon.color = _colorIconLock;

            if (_shortInfo.IsUnlock) { // 已达到解锁条件
                SetDiffBtnVisble(BtnType.Buy);
            }
            else {
                SetDiffBtnVisble(BtnType.Lock);
            }
        }
        else { // 购买过此称号
            _goImgLock.SetActive(false);
            _imgIcon.color = _colorIconUnlock;

            if(SaveDataManager.Instance.CurBoxerInfo.ShortId == _shortInfo.ShortId) {                   // 当前选中该称号
                SetDiffBtnVisble(BtnType.Choosed);
            }
            else {                                                                                      // 当前未选择该称号
                SetDiffBtnVisble(BtnType.Select);
            }
        }
    }

    /// <summary>
    /// 显示该称号属性
    /// </summary>
    /// <param name="content">称号静态数据</param>
    private void ShowShortProperty(ShortContent content) {
        // Fills slots in the fixed order Vitality, Strength, Stamina, Speed and skips zero values.
        // For example, Vitality 0, Strength 5, Stamina 0 and Speed 3 put Strength 5 in slot 0 and
        // Speed 3 in slot 1; slot 2 gets the zero fill. If all four are non-zero, Speed is
        // dropped.
        int Vitality = content.Vitality; // 活力
        int Strength = content.Strength; // 力量
        int Stamina = content.Stamina;   // 耐力
        int Speed = content.Speed;       // 速度

        int showIdx = 0; // 当前要显示的属性值序号
        if (Vitality != 0 && showIdx < _itemPropertyInfoArray.Length) {
            _itemPropertyInfoArray[showIdx].ShowTxt(PropertyType.Vitality, Vitality);
            showIdx++;
        }
        if (Strength != 0 && showIdx < _itemPropertyInfoArray.Length) {
            _itemPropertyInfoArray[showIdx].ShowTxt(PropertyType.Strength, Strength);
            showIdx++;
        }
        if (Stamina != 0 && showIdx < _itemPropertyInfoArray.Length) {
            _itemPropertyInfoArray[showIdx].ShowTxt(PropertyType.Stamina, Stamina);
            showIdx++;
        }
        if (Speed != 0 && showIdx < _itemPropertyInfoArray.Length) {
            _itemPropertyInfoArray[showIdx].ShowTxt(PropertyType.Speed, Speed);
            showIdx++;
        }
        // Unused slots are written with a zero value, so no text from a previous binding remains.
        for(int i = showIdx; i < _itemPropertyInfoArray.Length; i++) {
            _itemPropertyInfoArray[i].ShowTxt(PropertyType.Vitality, 0);
        }
    }

    /// <summary>
    /// Every case sets all five widgets, so only one of the buy button, the select button, the
    /// chosen image or the lock text pair is ever visible.
    /// </summary>
    private void SetDiffBtnVisble(BtnType type) {
        switch (type) {
            case BtnType.Buy:
                _btnBuy.gameObject.SetActive(true);
                _btnSelect.gameObject.SetActive(false);
                _goImgChoosed.SetActive(false);
                _txtLock.gameObject.SetActive(false);
                _txtUnlockTitle.gameObject.SetActive(false);
                break;
            case BtnType.Choosed:
                _btnBuy.gameObject.SetActive(false);
                _btnSelect.gameObject.SetActive(false);
                _goImgChoosed.SetActive(true);
                _txtLock.gameObject.SetActive(false);
                _txtUnlockTitle.gameObject.SetActive(false);
                break;
            case BtnType.Select:
                _btnBuy.gameObject.SetActive(false);
                _btnSelect.gameObject.SetActive(true);
                _goImgChoosed.SetActive(false);
                _txtLock.gameObject.SetActive(false);
                _txtUnlockTitle.gameObject.SetActive(false);
                break;
            case BtnType.Lock:
                _btnBuy.gameObject.SetActive(false);
                _btnSelect.gameObject.SetActive(false);
                _goImgChoosed.SetActive(false);
                _txtLock.gameObject.SetActive(true);
                _txtUnlockTitle.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Only forwards the id; the highlight changes through RefreshClickChooseTips, which is
    /// subscribed to the dialog's OnChangePreviewEvent.
    /// </summary>
    public void OnClickToPreview() {
         _shortSubDialog.PreviewShort(_shortInfo.ShortId);
    }

    /// <summary>
    /// Buying and selecting are decided by the dialog; this item redraws when the dialog raises
    /// OnInfoChangeEvent, which calls RefreshInfo.
    /// </summary>
    public void OnBtnClick(Button btn) {
        if (btn == _btnBuy) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            _shortSubDialog.BuyShort(_shortInfo.ShortId);
        }
        else if (btn == _btnSelect) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            _shortSubDialog.SelectShort(_shortInfo.ShortId);
        }
    }

    /// <summary>
    /// Every bound item receives each preview change, so exactly the item whose ShortId matches
    /// shows the highlight and the rest clear it.
    /// </summary>
    public void RefreshClickChooseTips(int shortId)
    {
        if (shortId == _shortInfo.ShortId)
        {
            _goImgIsActive.SetActive(true);
        }
        else
        {
            _goImgIsActive.SetActive(false);
        }
    }

    /// <summary>
    /// Reads _shortSubDialog, so it expects SetCom to have run on this item before.
    /// </summary>
    public override void Recycle() {
        base.Recycle();

        _shortSubDialog.OnChangePreviewEvent -= RefreshClickChooseTips;
        _shortSubDialog.OnInfoChangeEvent -= RefreshInfo;
    }
}
