/*
 * Shows one purchase panel in two modes, chosen by SetSuperPackageOrNoAdv before the panel opens.
 * The no-ads mode hides the money and energy items, while the super-package mode shows them, each
 * mode with its own title and descriptions. Animation events bound in Init chain the clips.
 * PlayAnimIn shows the dialog and plays the in clip, whose end starts the standby clip. The close
 * button plays the out clip, whose end hides the dialog. While the dialog is shown, the join
 * button follows HasSuperPackageOrNoAdv: on show and on every OnVipActivateEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperPackageOrAdvDialog : BaseDialog<SuperPackageOrAdvDialog>
{
    /// <summary>
    /// Clip names must match clips on the panel's Animation component, because Init looks them up
    /// with GetClip.
    /// </summary>
    private const string ANIM_NAME_DIALOG_IN = "UI_SuperStarClub_In";
    private const string ANIM_NAME_DIALOG_OUT = "UI_SuperStarClub_Out";
    private const string ANIM_NAME_STAND_BY = "UI_SuperStarClub_Standbys";

    private Text _txtTitle;
    private Text _txtDesTop;
    private Text _txtDesBottom;

    private Button _btnClose;

    private Text _txtMoneyName;
    private Text _txtMoneyDesInfo;
    private Text _txtEneryName;
    private Text _txtEnergyDesInfo;
    private Text _txtNoAdName;
    private Text _txtNoAdDesInfo;

    private MultiImageButton _btnJoin;
    private Text _txtBtnJoin;
    private Text _txtOriginalPrice;
    private Text _txtPrice;

    private Animation _anim;

    private GameObject _goEnergy;
    private GameObject _goMoney;

    /// <summary>
    /// Left false by default, which selects the no-ads layout. AfterShow reads it.
    /// </summary>
    private bool _isSuperPackage;

    public SuperPackageOrAdvDialog()
    {
    }

    public override void Init()
    {
        base.Init();

        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
        _txtDesTop = PanelTran.Find("Window/Content/TxtInfo1").GetComponent<Text>();
        _txtDesBottom = PanelTran.Find("Window/Content/TxtInfo2").GetComponent<Text>();
        _btnClose = PanelTran.Find("Window/Content/BtnClose").GetComponent<Button>();
        _txtMoneyName = PanelTran.Find("Window/Content/ItemMoney/TxtName").GetComponent<Text>();
        _txtMoneyDesInfo = PanelTran.Find("Window/Content/ItemMoney/TxtInfo").GetComponent<Text>();
        _txtEneryName = PanelTran.Find("Window/Content/ItemEnergy/TxtName").GetComponent<Text>();
        _txtEnergyDesInfo = PanelTran.Find("Window/Content/ItemEnergy/TxtInfo").GetComponent<Text>();
        _txtNoAdName = PanelTran.Find("Window/Content/ItemNoAdv/TxtName").GetComponent<Text>();
        _txtNoAdDesInfo = PanelTran.Find("Window/Content/ItemNoAdv/TxtInfo").GetComponent<Text>();
        _btnJoin = PanelTran.Find("Window/Content/BtnJoin").GetComponent<MultiImageButton>();
        _txtBtnJoin = PanelTran.Find("Window/Content/BtnJoin/TxtBtn").GetComponent<Text>();
        _txtOriginalPrice = PanelTran.Find("Window/Content/TxtPrice/TxtOriginalPrice").GetComponent<Text>();
        _txtPrice = PanelTran.Find("Window/Content/TxtPrice").GetComponent<Text>();
        _anim = PanelTran.GetComponent<Animation>();
        _goEnergy = PanelTran.Find("Window/Content/ItemEnergy").gameObject;
        _goMoney = PanelTran.Find("Window/Content/ItemMoney").gameObject;

        // Both listeners route to handlers that identify the button by comparing it with the
        // stored field.
        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
        _btnJoin.onClick.AddListener(() => { OnMultBtnClick(_btnJoin); });

        // Only the in and out clips get end callbacks. The standby clip has none, so it simply
        // keeps playing after the in clip.
        AnimationEventLoader animLoader = AnimationEventLoader.BuildBind(_anim);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_DIALOG_IN), 1, OnAnimInEndCallBack);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_DIALOG_OUT), 1, OnOutAnimEndCallBack);
    }

    /// <summary>
    /// Write-only. The value must be set before the dialog is shown, because AfterShow reads it
    /// once to pick texts and item visibility. The value stays set across later shows until it is
    /// written again.
    /// </summary>
    public bool SetSuperPackageOrNoAdv
    {
        set { _isSuperPackage = value; }
    }
    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);

        // The three item labels are filled in both modes, even though the no-ads branch then hides
        // the money and energy items.
        _txtMoneyName.text = LanguageManager.Instance.GetValue(1016004);
        _txtMoneyDesInfo.text = LanguageManager.Instance.GetValue(1016015);
        _txtEneryName.text = LanguageManager.Instance.GetValue(1016005);
        _txtEnergyDesInfo.text = LanguageManager.Instance.GetValue(1016016);
        _txtNoAdName.text = LanguageManager.Instance.GetValue(1016006);
        _txtNoAdDesInfo.text = LanguageManager.Instance.GetValue(1016009);

        if (!_isSuperPackage)
        {//去广告
            _txtTitle.text = LanguageManager.Instance.GetValue(1016019);
            _txtDesTop.text = LanguageManager.Instance.GetValue(1016020);
            _txtDesBottom.text = LanguageManager.Instance.GetValue(1016021);

            _goEnergy.SetActive(false);
            _goMoney.SetActive(false);
        }
        else
        {//超级礼包
            _txtTitle.text = LanguageManager.Instance.GetValue(1016012);
            _txtDesTop.text = LanguageManager.Instance.GetValue(1016013);
            _txtDesBottom.text = LanguageManager.Instance.GetValue(1016014);

            _goEnergy.SetActive(true);
            _goMoney.SetActive(true);
        }

        // The button state is refreshed once now. The handler added here then refreshes it on each
        // VIP activation while the dialog is open. AfterHide removes the same handler, so every
        // show must be matched by a hide, or the handler is added twice.
        RefreshSuperPacageBtnState();
        SaveDataManager.Instance.OnVipActivateEvent += RefreshSuperPacageBtnState;
    }

    public override void AfterHide()
    {
        base.AfterHide();
        SaveDataManager.Instance.OnVipActivateEvent -= RefreshSuperPacageBtnState;
    }

    /// <summary>
    /// 播放窗口入场动画
    /// </summary>
    public void PlayAnimIn()
    {
        // This method is the entry point that both shows and animates. Calling Show alone skips
        // the in clip and the standby clip that follows it.
        Show();
        _anim.Play(ANIM_NAME_DIALOG_IN);
    }

    public void OnAnimInEndCallBack()
    {
        // Runs from the in clip's end event set up in Init.
        _anim.Play(ANIM_NAME_STAND_BY);
    }

    /// <summary>
    /// 退出动画
    /// </summary>
    public void PlayAnimOut()
    {
        // The dialog is not hidden here. Hiding waits for the out clip's end event, so the panel
        // stays on screen while the clip plays.
        _anim.Play(ANIM_NAME_DIALOG_OUT);
    }


    /// <summary>
    /// 退场后隐藏
    /// </summary>
    public void OnOutAnimEndCallBack()
    {
        Hide();
    }

    /// <summary>
    /// 刷新超级礼包按钮状态
    /// </summary>
    private void RefreshSuperPacageBtnState()
    {
        // When the item is owned, the join label switches and the button is made non-interactable.
        // When it is not owned, both are restored, so the refresh works in either direction.
        if (SaveDataManager.Instance.HasSuperPackageOrNoAdv)
        {//得到了
            _txtBtnJoin.text = LanguageManager.Instance.GetValue(1016018);
            _btnJoin.interactable = false;
        }
        else
        {//还未得到
            _txtBtnJoin.text = LanguageManager.Instance.GetValue(1016017);
            _btnJoin.interactable = true;
        }
    }

    void OnBtnClick(Button btn)
    {
        // Close plays the click sound and the out clip. Hiding follows from OnOutAnimEndCallBack.
        if (btn == _btnClose)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            PlayAnimOut();
        }
    }

    void OnMultBtnClick(MultiImageButton btn)
    {
        if (btn == _btnJoin)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);

            // When the item is already owned, a click stops here after the sound.
            if (SaveDataManager.Instance.HasSuperPackageOrNoAdv)
            {
                return;
            }
        }
    }
}
