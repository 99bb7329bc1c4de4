/*
 * Drives the about dialog. Init looks up child widgets under PanelTran by fixed hierarchy paths
 * and routes each wired button's click through OnBtnClick. Each AfterShow plays the show sound,
 * fills the titles from LanguageManager ids, sets the contact texts and shows Application.version.
 * OnBtnClick matches the clicked button against the cached fields: close and exit hide the dialog,
 * while QQ, phone and email hand off to the ad manager singleton. Init must run before AfterShow
 * or OnBtnClick, because both read the fields it assigns.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutUsDialog : BaseDialog<AboutUsDialog> {

    private Text _txtTitle;              // 关于
    private Text _txtOfficialAccountTitle;
    private MultiImageButton _btnOfficialAccount;                       // 微信号公众号
    private Text _txtBtnOfficialAccount;
    private Text _txtQQTitle;
    private Button _btnQQ;                                                  // qq
    private Text _txtBtnQQ;

    private Text _txtTelTitle;
     private Button _btnTel;                                                // 电话
     private Text _txtBtnTel;
    private Text _txtEmailTitle;
    private Button _btnEmail;                                               // 邮箱
    private Text _txtBtnEmail;
    private Text _txtVersionTitle;                                      // 版本
    private Text _txtVersion;                                        // 版本号
    private MultiImageButton _btnExit;                                          // 退出按钮
    private Text _txtBtnExit;
    private Button _btnClose;
    public AboutUsDialog() {
    }

    /// <summary>
    /// Transform.Find returns null when a path does not match, so the chained GetComponent throws
    /// at once. Every path here must match the prefab hierarchy exactly.
    /// </summary>
    public override void Init()
    {
        base.Init();

        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
        _txtOfficialAccountTitle = PanelTran.Find("Window/Content/OfficialAccount/TxtTitle").GetComponent<Text>();
        _btnOfficialAccount      = PanelTran.Find("Window/Content/OfficialAccount/BtnOfficialAccount").GetComponent<MultiImageButton>();
        _txtBtnOfficialAccount    = PanelTran.Find("Window/Content/OfficialAccount/BtnOfficialAccount/TxtBtn").GetComponent<Text>();
        _txtQQTitle               = PanelTran.Find("Window/Content/QQ/TxtTitle").GetComponent<Text>();
        _btnQQ                    = PanelTran.Find("Window/Content/QQ/BtnQQ").GetComponent<Button>();
        // The QQ label Text is read from the BtnQQ object itself, not from a TxtBtn child like the
        // official account button, so that Text component must sit on the button's own GameObject.
        // Phone and email below follow the same pattern.
        _txtBtnQQ                 = PanelTran.Find("Window/Content/QQ/BtnQQ").GetComponent<Text>();
        _txtTelTitle              = PanelTran.Find("Window/Content/Phone/TxtTitle").GetComponent<Text>();
        _btnTel                   = PanelTran.Find("Window/Content/Phone/BtnPhone").GetComponent<Button>();
        _txtBtnTel                = PanelTran.Find("Window/Content/Phone/BtnPhone").GetComponent<Text>();
        _txtEmailTitle            = PanelTran.Find("Window/Content/Email/TxtTitle").GetComponent<Text>();
        _btnEmail                 =   PanelTran.Find("Window/Content/Email/BtnEmail").GetComponent<Button>();
        _txtBtnEmail              = PanelTran.Find("Window/Content/Email/BtnEmail").GetComponent<Text>();
        _txtVersionTitle          = PanelTran.Find("Window/Content/Version/TxtTitle").GetComponent<Text>();
        _txtVersion               = PanelTran.Find("Window/Content/Version/TxtVerison").GetComponent<Text>();
        // The close button sits directly under the panel root, outside Window/Content.
        _btnClose                 = PanelTran.Find("BtnClose").GetComponent<Button>();
        _btnExit                  = PanelTran.Find("Window/Content/BtnExit").GetComponent<MultiImageButton>();
        _txtBtnExit               = PanelTran.Find("Window/Content/BtnExit/TxtBtn").GetComponent<Text>();
        // Each delegate passes the cached field, so OnBtnClick can tell the buttons apart by
        // reference comparison.
        _btnClose.onClick.AddListener(delegate () {
            OnBtnClick(_btnClose);
        });
        _btnExit.onClick.AddListener(delegate () {
            OnBtnClick(_btnExit);
        });
        _btnQQ.onClick.AddListener(delegate () {
            OnBtnClick(_btnQQ);
        });
        _btnTel.onClick.AddListener(delegate () {
            OnBtnClick(_btnTel);
        });
        _btnEmail.onClick.AddListener(delegate () {
            OnBtnClick(_btnEmail);
        });
       
    }

 

    /// <summary>
    /// Runs on every show, so the texts are read from LanguageManager again each time and follow
    /// any language change made while the dialog was hidden.
    /// </summary>
    public override void AfterShow()
    {
        base.AfterShow();

        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        _txtTitle.text = LanguageManager.Instance.GetValue(1021001);
        _txtOfficialAccountTitle.text = LanguageManager.Instance.GetValue(1021002);
        _txtQQTitle.text = LanguageManager.Instance.GetValue(1021003);
        _txtTelTitle.text = LanguageManager.Instance.GetValue(1021004);
        _txtEmailTitle.text = LanguageManager.Instance.GetValue(1021005);
        _txtVersionTitle.text = LanguageManager.Instance.GetValue(1021006);
        _txtBtnExit.text = LanguageManager.Instance.GetValue(1021007);
        _txtBtnOfficialAccount.text = LanguageManager.Instance.GetValue(1021008);
        // These three labels are literals, not localized lookups. OnBtnClick passes its own
        // separate literals to the ad manager, so changing a displayed value does not change what
        // is opened or dialled.
        _txtBtnQQ.text = "1000100010";
        _txtBtnTel.text = "0000-12345678";
        _txtBtnEmail.text = "support@studio.example";
        // Application.version is the version string from Unity's player settings.
        _txtVersion.text = Application.version;
    }

    public override void AfterHide()
    {
        base.AfterHide();
    }

    /// <summary>
    /// Close hides without a sound, while exit plays the click sound first; exit only hides the
    /// dialog. MultiImageButton fields are passed here as Button, which compiles only because
    /// MultiImageButton derives from Button.
    /// </summary>
    private void OnBtnClick(Button btn) {
        if(btn == _btnClose) {
            Hide();
        }
        else if(btn == _btnExit) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            Hide();
        }
        else if(btn == _btnQQ) {
            LorroFenAdManager.Instance.SkipQQ("1000100010");
        }
        else if(btn == _btnTel) {
            LorroFenAdManager.Instance.CallPhone("000012345678");
        }
        else if(btn == _btnEmail) {
            LorroFenAdManager.Instance.OpenEmail();
        }
    }
}
