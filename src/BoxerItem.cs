/*
 * One pooled row in the boxer list panel. Init finds the row's child objects by path and wires its
 * three buttons. SetCom fills the row from a save record and the boxer table, then subscribes to
 * the panel's preview and info-change events, and Recycle unsubscribes. RefreshInfo maps
 * ownership, unlock status and the current boxer to one of four button states, and clicks pass
 * buy, select and preview requests back to the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拳手列表中的一个拳手。SetCom订阅的两个面板事件只在Recycle中移除，所以每次SetCom前都要先Recycle。
/// </summary>
public class BoxerItem : BaseComponet
{
    /// <summary>
    /// 同一时间只显示其中一种状态；只有Lock显示解锁条件文字。
    /// </summary>
    private enum BtnType
    {
        Buy,
        Select,
        Choosed,
        Lock
    }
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
    private Text _txtUnlockTitle;
    private Text _txtlock;
    private JsonBoxerInfo _boxerInfo;
    private MainMenuBoxerSubDialog _boxerSubDialog;

    // 未拥有的拳手图标置灰
    private Color _colorIconLock = new Color(116f / 255f, 116f / 255f, 116f / 255f, 1);
    private Color _colorIconUnlock = Color.white;

    public BoxerItem(UIComType type, Transform father) : base(type, father)
    {
    }

    public override void Init()
    {
        base.Init();
        // Paths must match the row prefab's hierarchy; a missing child makes Find return null and
        // the member access throws.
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
        _txtlock = ComTran.Find("Txtlock").GetComponent<Text>();
        _txtUnlockTitle = ComTran.Find("TxtlockTitle").GetComponent<Text>();

        // 对象池复用时先清掉旧监听，避免一次点击触发两次
        _btnChoose.onClick.RemoveAllListeners();
        _btnBuy.onClick.RemoveAllListeners();
        _btnSelect.onClick.RemoveAllListeners();
        _btnChoose.onClick.AddListener(OnClickToPreview);
        // The lambdas pass the button itself, so OnBtnClick tells buy from select by reference.
        _btnBuy.onClick.AddListener(() => { OnBtnClick(_btnBuy); });
        _btnSelect.onClick.AddListener(() => { OnBtnClick(_btnSelect); });
    }

    public void SetCom(JsonBoxerInfo jsonBoxerInfo, MainMenuBoxerSubDialog boxerSubDialog)
    {
        _boxerInfo = jsonBoxerInfo;
        _boxerSubDialog = boxerSubDialog;
        // The boxer-table row found by BoxerId supplies the icon, name and cost.
        BoxerContent content = ContentManager.Instance.FindContent<BoxerContent>(_boxerInfo.BoxerId, ContentManager.Instance.DicBoxerContents);
        _imgIcon.sprite = UITools.LoadSprite(content.IconPath);
        _txtName.text = content.CnName;
        _txtBtnSelect.text = LanguageManager.Instance.GetValue(1001014);
        _txtBtnBuy.text = LanguageManager.Instance.GetValue(1001015);
        // The cost number is appended after the localized prefix, e.g. a Cost of 500 follows the
        // prefix text.
        _txtCostMoney.text = LanguageManager.Instance.GetValue(1001016) + content.Cost;
        _txtUnlockTitle.text = LanguageManager.Instance.GetValue(1001030);
        // Only ClubLv and GiftBag set the lock text; any other condition keeps the text the row
        // already had, which matters for pooled rows.
        switch (content.UnlockCondition)
        {
            case UnlockCondition.ClubLv:
                _txtlock.text = LanguageManager.Instance.GetValueToFormat(1001028, content.UnlockParam.ToString());
                break;
            case UnlockCondition.GiftBag:
                _txtlock.text = LanguageManager.Instance.GetValue(1001029);
                break;
        }

        // Refreshed before subscribing, so the row is correct even if no event fires.
        RefreshInfo();

        _boxerSubDialog.OnChangePreviewEvent += RefreshClickChooseTips;
        _boxerSubDialog.OnInfoChangeEvent += RefreshInfo;
    }

    /// <summary>
    /// 拥有且为当前拳手显示已选，拥有显示选择；未拥有时已解锁显示购买，未解锁显示锁定。
    /// </summary>
    public void RefreshInfo()
    {
        if (!_boxerInfo.IsOwn)
        {//没拥有
            _goImgLock.SetActive(true);
            // The tint multiplies the sprite, so 116/255 dims the icon to about 45% brightness.
            _imgIcon.color = _colorIconLock;
            SetDiffBtnVisble(_boxerInfo.IsUnlock ? BtnType.Buy : BtnType.Lock);
        }
        else
        {//拥有
            _goImgLock.SetActive(false);
            _imgIcon.color = _colorIconUnlock;
            SetDiffBtnVisble(SaveDataManager.Instance.CurBoxerId == _boxerInfo.BoxerId ? BtnType.Choosed : BtnType.Select);
        }
    }

    private void SetDiffBtnVisble(BtnType type)
    {
        _btnBuy.gameObject.SetActive(type == BtnType.Buy);
        _btnSelect.gameObject.SetActive(type == BtnType.Select);
        _goImgChoosed.SetActive(type == BtnType.Choosed);
        _txtlock.gameObject.SetActive(type == BtnType.Lock);
        _txtUnlockTitle.gameObject.SetActive(type == BtnType.Lock);
    }

    #region event handle and response

    public void OnClickToPreview()
    {
        // The row highlight changes only when the panel raises OnChangePreviewEvent, not here.
        _boxerSubDialog.PreviewBoxer(_boxerInfo.BoxerId);
    }

    /// <summary>
    /// 购买由面板检查金币：不足时弹出提示，足够时扣除费用
    /// </summary>
    public void OnBtnClick(Button btn)
    {
        if (btn == _btnBuy)
        {
            // The sound plays before the panel handles the purchase, whatever its outcome.
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            _boxerSubDialog.BuyBoxer(_boxerInfo.BoxerId);
        }
        else if (btn == _btnSelect)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            // This row's buttons update only through RefreshInfo, when the panel raises
            // OnInfoChangeEvent.
            _boxerSubDialog.SelectBoxer(_boxerInfo.BoxerId);
        }
    }

    /// <summary>
    /// 只有正在预览的拳手显示高亮
    /// </summary>
    public void RefreshClickChooseTips(int boxerId)
    {
        _goImgIsActive.SetActive(boxerId == _boxerInfo.BoxerId);
    }
    #endregion

    public override void Recycle()
    {
        // Removal uses the panel stored by SetCom, so it must run before the next SetCom replaces
        // that panel.
        base.Recycle();
        _boxerSubDialog.OnChangePreviewEvent -= RefreshClickChooseTips;
        _boxerSubDialog.OnInfoChangeEvent -= RefreshInfo;
    }
}
