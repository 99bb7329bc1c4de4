/*
 * Runs the redeem code window, which sends the typed code to the ad manager's Redeem call. While
 * the window is shown, Update is driven by the UI timer, and on the first focused frame it finds
 * the input's caret object and moves it by a fixed offset. Focus also hides the placeholder. The
 * result comes back through ShowSuccessTips or ShowFailedTips, which write the tip text only while
 * the window is initialized and visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedeemDialog : BaseDialog<RedeemDialog>
{

    /// <summary>
    /// Vertical local offset given to the caret once it is found.
    /// </summary>
    private const float INPUTFIELD_CARET_OFFSET = 9;

    private Button _btnClose;
    private Text _txtTitle;
    private InputField _inputFieldCode;
    private Text _txtTips;
    private MultiImageButton _btnRedeem;
    private Text _txtBtnRedeem;
    private RectTransform _rectTranInputCaret;
    private Text _txtInputFieldTips;
    private Text _txtLorroFenTips;

    #region Public Methods
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        _btnClose = PanelTran.Find("BtnClose").GetComponent<Button>();
        _btnRedeem = PanelTran.Find("Window/Content/BtnRedeem").GetComponent<MultiImageButton>();
        _inputFieldCode = PanelTran.Find("Window/Content/InputField").GetComponent<InputField>();
        _txtTips = PanelTran.Find("Window/Content/TxtTips").GetComponent<Text>();
        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
        _txtBtnRedeem = PanelTran.Find("Window/Content/BtnRedeem/TxtBtn").GetComponent<Text>();
        _txtInputFieldTips = PanelTran.Find("Window/Content/InputField/Placeholder").GetComponent<Text>();
        _txtLorroFenTips = PanelTran.Find("Window/Content/TxtLorroFenTips").GetComponent<Text>();

        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
        _btnRedeem.onClick.AddListener(() => { OnBtnClick(_btnRedeem); });
    }

    /// <summary>
    /// 显示后执行
    /// </summary>
    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        // Subscribed only while shown; AfterHide removes it, which keeps the caret check to the
        // visible window.
        UITimerManager.Instance.UpdateDelegateEvent += Update;

        _txtInputFieldTips.text = LanguageManager.Instance.GetValue(1020002);
        _txtBtnRedeem.text = LanguageManager.Instance.GetValue(1020003);
        _txtTitle.text = LanguageManager.Instance.GetValue(1020001);
        // Clears the earlier tip and code so that each show starts blank.
        _txtTips.text = string.Empty;
        _inputFieldCode.text = string.Empty;
        _txtLorroFenTips.text = LanguageManager.Instance.GetValue(1020006);
    }

    public override void AfterHide()
    {
        base.AfterHide();
        UITimerManager.Instance.UpdateDelegateEvent -= Update;
        
    }

    public override void Update()
    {
        base.Update();
        // Does work only while the input has focus.
        if (_inputFieldCode.isFocused)
        {
            // The caret is found once and cached, so its position is set only on that first
            // lookup.
            if (_rectTranInputCaret == null)
            {
                // The lookup relies on the input field's caret child having this exact name.
                _rectTranInputCaret = _inputFieldCode.transform.Find("InputField Input Caret").GetComponent<RectTransform>();
                SetCaretPosition();
            }

            // The placeholder is hidden on focus and is not turned back on in this class.
            if(_inputFieldCode.placeholder.enabled)
            {
                _inputFieldCode.placeholder.enabled = false;
            }
        }
    }

    /// <summary>
    /// 设置输入框光标的位置
    /// </summary>
    private void SetCaretPosition()
    {
        _rectTranInputCaret.localPosition = new Vector3(0, INPUTFIELD_CARET_OFFSET, 0);
    }

    #region Private Methods
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnClick(Button btn)
    {
        if (btn == _btnClose)
        {
            Hide();
        }
        else if (btn == _btnRedeem)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            // Sends the raw input text; the outcome shows up later through the tip methods.
            LorroFenAdManager.Instance.Redeem(_inputFieldCode.text);
        }
    }
    #endregion
    #endregion

    public void ShowSuccessTips()
    {
        // Returns early if Init hasn't run yet or the window is hidden, so a late result can't
        // write to a closed window.
        if (_txtTips == null)
        {
            return;
        }
        if (!IsVisble)
        {
            return;
        }
        _txtTips.text = LanguageManager.Instance.GetValue(1020004);
        _txtTips.color = Color.green;
    }

    public void ShowFailedTips(string msg)
    {
        if (_txtTips == null)
        {
            return;
        }
        if (!IsVisble)
        {
            return;
        }
        // Failure shows the caller's message as it is, in red; success shows a localized text in
        // green.
        _txtTips.text = msg;
        _txtTips.color = Color.red;
    }
}
