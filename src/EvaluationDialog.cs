/*
 * Runs a rate-the-game dialog that offers a 1000-money reward. The close and decline buttons
 * dismiss it through the out animation. The rating button opens the store through YunBuAdManager
 * while a focus check watches the application. When the app loses focus and later regains it, the
 * reward is granted once, guarded by a PlayerPrefsTools flag, and the dialog hides. Animation
 * events chain the in clip into a twinkle clip and hide the dialog when the out clip ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class EvaluationDialog : BaseDialog<EvaluationDialog>
{
    public delegate void OnGetEvaluationAwardHandle();
    public event OnGetEvaluationAwardHandle OnGetEvaluationAwardEvent;
    private Button _btnClose;
    private MultiImageButton _btnNoThank;
    private MultiImageButton _btnRating;
    private Text _txtDes;
    private Text _txtBtnNoThank;
    private Text _txtBtnRating;
    private Text _txtTitle;

    private const string ANIM_DIALOG_IN = "UI_BonusDialog_In";
    private const string ANIM_DIALOG_OUT = "UI_BonusDialog_Out";
    private const string ANIM_TWINKLE = "UI_BonusDialog_Twinkle";

    private Animation _anim;

    private CheckAppliactionFocus _checkAppliactionFocus;
    /// <summary>
    /// Set when the application loses focus during the rating flow; AfterShow resets it.
    /// </summary>
    private bool _hasAward;
    public override void Init()
    {
        base.Init();
        _btnClose = PanelTran.Find("BtnClose").GetComponent<Button>();
        _btnNoThank = PanelTran.Find("Window/Content/BtnNo").GetComponent<MultiImageButton>();
        _btnRating = PanelTran.Find("Window/Content/BtnYes").GetComponent<MultiImageButton>();
        _txtDes = PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();
        _txtBtnNoThank = PanelTran.Find("Window/Content/BtnNo/TxtBtn").GetComponent<Text>();
        _txtBtnRating = PanelTran.Find("Window/Content/BtnYes/TxtBtn").GetComponent<Text>();
        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();

        _anim = PanelTran.GetComponent<Animation>();
        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
        _btnNoThank.onClick.AddListener(() => { OnBtnClick(_btnNoThank); });
        _btnRating.onClick.AddListener(() => { OnBtnClick(_btnRating); });
        AnimationEventLoader animationEventLoader = AnimationEventLoader.BuildBind(_anim);
        // When the in clip ends, the twinkle clip starts; when the out clip ends, the dialog
        // hides.
        animationEventLoader.AddAnimationEvent(_anim.GetClip(ANIM_DIALOG_IN), 1f, OnAnimInEnd);
        animationEventLoader.AddAnimationEvent(_anim.GetClip(ANIM_DIALOG_OUT), 1f, OnAnimOutEnd);
    }
    public override void CanvasHideLogic()
    {
        base.CanvasHideLogic();
        // The Unity object check skips Stop when the Animation is missing; stopping here ends the
        // twinkle clip when the dialog is hidden.
        if(_anim)
        _anim.Stop();
    }
    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        _txtTitle.text = LanguageManager.Instance.GetValue(1019001);
        // The 1000 shown here matches the amount added in GetEvaluationAward.
        _txtDes.text = LanguageManager.Instance.GetValueToFormat(1019005, new string[] { 1000.ToString() }); ;
        _txtBtnNoThank.text = LanguageManager.Instance.GetValue(1019002);
        _txtBtnRating.text = LanguageManager.Instance.GetValue(1019003);
        // Cleared so that a focus loss from an earlier showing does not count toward the reward.
        _hasAward = false;
    }

    public override void AfterHide()
    {
        base.AfterHide();
    }
     
    public  void PlayAnimIn()
    {
        Show(true, 0);
        _anim.Play(ANIM_DIALOG_IN);
    }

    private void OnAnimInEnd()
    {
        _anim.Play(ANIM_TWINKLE);
    }

    public void PlayAnimOut()
    {
        _anim.Play(ANIM_DIALOG_OUT);
    }

    private void OnAnimOutEnd()
    {
        Hide();
    }

    private void OnBtnClick(Button btn)
    {
        if (btn == _btnClose)
        {
            PlayAnimOut();
        }
        else if (btn == _btnNoThank)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            PlayAnimOut();
        }
        else if (btn == _btnRating)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            // The focus check is opened before GoToMarket so that leaving the app for the store is
            // caught.
            OpenCheckRating();
            YunBuAdManager.Instance.GoToMarket(delegate(string onFinish) {
                Debug.Log("...");

            });
        }
        else
        {
        }
    }

    //打开焦点检测
    private void OpenCheckRating()
    {
        // The focus component is attached to PanelGo once, on first use, and reused after that.
        if (_checkAppliactionFocus == null)
        {
            _checkAppliactionFocus = CheckAppliactionFocus.BuildBind(PanelGo);
        }
        _checkAppliactionFocus.OpeFocusCheck(OnAppFocus);
    }
    //关闭焦点检测
    private void CloseCheckRating()
    {
        if (_checkAppliactionFocus != null)
        {
            _checkAppliactionFocus.CloseFocusCheck();
        }
    }

    private void OnAppFocus(bool hasFocus)
    {
        // The first focus loss marks _hasAward. On the next regain, the reward is granted only if
        // the flag is unset, and the dialog then hides directly without the out animation. If the
        // flag was already set, the focus check is left open.
        if (!hasFocus)
        {
            _hasAward = true;
        }
        if (hasFocus && _hasAward)
        {
            if (!PlayerPrefsTools.HaveGetEvaluationAward)
            {
                GetEvaluationAward();
                CloseCheckRating();
            }
            Hide();
        }
    }

    /// <summary>
    /// This method is public and does not check the flag itself; only OnAppFocus checks it. It adds
    /// the money, shows a tip, sets the flag, and then notifies listeners.
    /// </summary>
    public void GetEvaluationAward()
    {
        SaveDataManager.Instance.AddMoney(1000);
        BaseDialog<TipsDialog>.Instance.ShowGetItemTips(UtilsTools.MoneyIconPath, UtilsTools.ItemMoneyName, 1000, null);
        PlayerPrefsTools.SetHaveGetEvaluationAward(true);
        if (OnGetEvaluationAwardEvent!=null)
        {
            OnGetEvaluationAwardEvent.Invoke();
        }
    }
}
