/*
 * Drives a dialog that offers two rewarded videos, one for money and one for energy, plus a close
 * button. Init caches the widgets, wires the clicks and binds an animation event on the out clip,
 * so the panel hides when that animation reaches it. AfterShow sets the texts, refreshes each
 * button's interactable state and subscribes to PlayerDataManager's award events; AfterHide
 * removes the same handlers, so they stay live only while the dialog is shown. When a "free" video
 * is available, a reward click plays it, and the completion callback disables the button, grants
 * the award and starts the out animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvertisementDialog : BaseDialog<AdvertisementDialog> {

    /// <summary>
    /// These names must match clips on the panel's Animation component; GetClip in Init and both
    /// Play calls look them up by name.
    /// </summary>
    private const string ANIM_NAME_DIALOG_IN = "UI_Adv_In";
    private const string ANIM_NAME_DIALOG_OUT = "UI_Adv_Out";

    private Text _txtTitle;                 // 广告
    private Text _txtDes;                   // 提示
    private Text _txtBtnGetMoney;           // 赚金币按钮
    private Text _txtBtnGetEnergy;          // 可以获得精力按钮
    private MultiImageButton _btnGetMoney;  // 赚金币按钮
    private MultiImageButton _btnGetEnergy; // 获得体力按钮
    private Button _btnClose;               // 关闭按钮

    private Animation _anim;

    public AdvertisementDialog() {

    }

    public override void Init() {
        base.Init();

        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
        _txtDes = PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();
        _txtBtnGetMoney = PanelTran.Find("Window/Content/BtnMoneyVideos/TxtBtn").GetComponent<Text>();
        _txtBtnGetEnergy = PanelTran.Find("Window/Content/BtnEnergyVideos/TxtBtn").GetComponent<Text>();
        _btnGetMoney = PanelTran.Find("Window/Content/BtnMoneyVideos").GetComponent<MultiImageButton>();
        _btnGetEnergy = PanelTran.Find("Window/Content/BtnEnergyVideos").GetComponent<MultiImageButton>();
        _btnClose = PanelTran.Find("Window/Content/BtnClose").GetComponent<Button>();
        _anim = PanelTran.GetComponent<Animation>();

        _btnClose.onClick.AddListener(delegate () {
            OnBtnClick(_btnClose);
        });
        _btnGetEnergy.onClick.AddListener(delegate () {
            OnMultBtnClick(_btnGetEnergy);
        });
        _btnGetMoney.onClick.AddListener(delegate () {
            OnMultBtnClick(_btnGetMoney);
        });

        // Binds OnAnimDialogOutEnd to the out clip, so PlayAnimDialogOut hides the panel only when
        // the animation reaches that event, not immediately.
        AnimationEventLoader anim = AnimationEventLoader.BuildBind(_anim);
        anim.AddAnimationEvent(_anim.GetClip(ANIM_NAME_DIALOG_OUT), 1, OnAnimDialogOutEnd);
    }

    public override void AfterShow() {
        base.AfterShow();

        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);

        _txtTitle.text = LanguageManager.Instance.GetValue(1013001);
        _txtBtnGetMoney.text = LanguageManager.Instance.GetValue(1013002);
        _txtBtnGetEnergy.text = LanguageManager.Instance.GetValue(1013003);
        _txtDes.text = LanguageManager.Instance.GetValue(1013004);

        RefreshVideoAdAwardState();
        // Each += here is paired with a -= in AfterHide, so a show followed by a hide leaves no
        // handler behind. Two shows without a hide between them would register the handler twice.
        PlayerDataManager.Instance.OnDoneGetVideoAdAwardMoneyEvent += RefreshVideoAdAwardState;
        PlayerDataManager.Instance.OnDoneGetVideoAdAwardEnergyEvent += RefreshVideoAdAwardState;
    }

    /// <summary>
    /// Show runs before the clip plays, so AfterShow has already set texts and button states when
    /// the in animation starts.
    /// </summary>
    public void PlayAnimDialogIn() {
        Show();
        _anim.Play(ANIM_NAME_DIALOG_IN);
    }

    public void PlayAnimDialogOut() {
        _anim.Play(ANIM_NAME_DIALOG_OUT);
    }

    private void OnAnimDialogOutEnd() {
        Hide();
    }

    public override void AfterHide() {
        base.AfterHide();

        PlayerDataManager.Instance.OnDoneGetVideoAdAwardMoneyEvent -= RefreshVideoAdAwardState;
        PlayerDataManager.Instance.OnDoneGetVideoAdAwardEnergyEvent -= RefreshVideoAdAwardState;

    }

    /// <summary>
    /// Close hides at once and skips the out animation.
    /// </summary>
    private void OnBtnClick(Button btn) {
        if (btn == _btnClose) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            Hide();
        }
    }

    private void OnMultBtnClick(MultiImageButton btn) {
        if (btn == _btnGetEnergy) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);

            // The callback ignores its onFinish argument, so the award is granted whenever the ad
            // manager invokes it.
            if (LorroFenAdManager.Instance.HaveVideo("free") == true) {
               LorroFenAdManager.Instance.PlayLorroFenVideo(1, "free", (onFinish) =>
                {
                    _btnGetEnergy.interactable = false;
                    PlayerDataManager.Instance.GetVideoAwardEnergy();
                    PlayAnimDialogOut();
                });
            }
            else {
                // With no video available, the button stays disabled until
                // RefreshVideoAdAwardState runs again, either on the next show or on an award
                // event.
                _btnGetEnergy.interactable = false;
            }
        }
        else if (btn == _btnGetMoney) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);

            if (LorroFenAdManager.Instance.HaveVideo("free") == true)
            {
                LorroFenAdManager.Instance.PlayLorroFenVideo(1, "free", (onFinish) =>
                {
                    _btnGetMoney.interactable = false;
                    PlayerDataManager.Instance.GetVideoAwardMoney();
                    PlayAnimDialogOut();
                });
            }
            else {
                _btnGetMoney.interactable = false;
            }
        }
    }

    /// <summary>
    /// When the "incentive_ad" switch is on, each button mirrors its own availability flag;
    /// otherwise both are disabled. For example, with the switch on, HaveVideoAdAwardEnergy false
    /// and HaveVideoAdAwardMoney true, energy is disabled and money is enabled.
    /// </summary>
    private void RefreshVideoAdAwardState() {
        if (LorroFenAdManager.Instance.CanShowSwich("incentive_ad")) {
            if (PlayerDataManager.Instance.HaveVideoAdAwardEnergy == false) {
                _btnGetEnergy.interactable = false;
            }
            else {
                _btnGetEnergy.interactable = true;
            }

            if (PlayerDataManager.Instance.HaveVideoAdAwardMoney == false) {
                _btnGetMoney.interactable = false;
            }
            else {
                _btnGetMoney.interactable = true;
            }
        }
        else {
            _btnGetEnergy.interactable = false;
            _btnGetMoney.interactable = false;
        }
    }

}
