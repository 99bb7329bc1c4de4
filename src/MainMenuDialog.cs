/*
 * Drives the main menu screen: Init looks up every child widget by hierarchy path, routes all
 * button clicks to one dispatcher, and hooks handlers to the ends of the panel's intro and shop
 * animation clips. AfterShow refreshes money, energy, club, VIP and promo widgets and subscribes
 * to data events and the per-frame tick; AfterHide undoes each of those subscriptions and hides
 * all sub-dialogs. Moving between the play view and the boxer, glove and short shop views goes
 * through animations that block sub-dialog input until their end handlers run. The cameras must be
 * supplied through BindCamera before any shop transition or loading-tips call.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuDialog : BaseDialog<MainMenuDialog> {

    #region Component

    private Button _btnBack;
    private Button _btnAddMoney;
    private Button _btnAddEnergy;
    private Button _btnBoxerMenu;
    private Button _btnGloveMenu;
    private Button _btnShortMenu;
    private Button _btnSetting;
    private Text _txtMoney;
    private Text _txtEnergy;

    private Text _txtEnergyRecoveryTime;

    private Image _imgClubIcon;
    private Image _imgClubColor;
    private Text _txtClubRank;
    private Text _txtClubScore;
    private Text _txtClubLv;
    private Image _imgClubExpBar;
    private Button _btnOpenClubInfo;

    private GameObject _goGloveMenuNormal;
    private GameObject _goShortMenuNormal;
    private GameObject _goBoxerMenuNormal;

    private GameObject _goGloveMenuActive;
    private GameObject _goShortMenuActive;
    private GameObject _goBoxerMenuActive;

    private MainMenuBoxerInfo _mainMenuBoxerInfo;

    private MainMenuPlaySubDialog _playSubDialog;
    private MainMenuBoxerSubDialog _boxerSubDialog;
    private MainMenuGloveSubDialog _gloveSubDialog;
    private MainMenuShortSubDialog _shortSubDialog;
    private MainMenuOptionSubDialog _optionSubDialog;

    private CanvasGroup _canvasGroupSubDialogBlocking;

    private MainMenuCamera _cameraMaineMenu;
    private Camera _cameraReady;

    private Animation _anim;

    private AnimationEventLoader _animEventLoader;

    private MainMenuStartIn _mainMenuStartIn;

    private Animation _animLoadingBoxerTips;
    private Transform _posLoadingBoxerTipsMain;
    private Transform _posLoadingBoxerTipsShop;
    /// <summary>
    /// Records whether loading tips were requested, because every transition hides the tips object
    /// and its end handler turns it back on only when this is true.
    /// </summary>
    private bool isShowLoadingBoxerTips;

    private GameObject _fiveStarWind;
    private Button _btnFiveStarWind;
    private Button _btnCloseFiveStarWind;
    private Text _txtFiveStarAward;

    private GameObject _goNoAdv;
    private Button _btnNoAdv;

    private float _firstEscapeTime;
    private bool _firstEscape = false;

    private GameObject _VipShow;
    private Button _BtnVipShow;
    private GameObject _VIPIcon;

    public GameObject Field;

    private Button ZombieShow;

    #endregion

    /// <summary>
    /// These names must match clips on the panel's Animation component; Init fetches clips by the
    /// first, third and fourth names to attach end handlers.
    /// </summary>
    private string ANIM_NAME_MAIN_IN = "UI_MainMenu_In";
    private string ANIM_NAME_COMPETITION = "UI_MainMenu_BtnCompetition";
    private string ANIM_NAME_SHOP_IN = "UI_MainMenu_Shop_In";
    private string ANIM_NAME_SHOP_OUT = "UI_MainMenu_Shop_Out";

    private string ANIM_NAME_LOADING_BOXER = "UI_MainMenuLoadingBoxer";

    /// <summary>
    /// Orange used for the club level bar at max level; each channel is divided by 255 to give
    /// Unity's 0..1 range, so 240 becomes about 0.94.
    /// </summary>
    private Color _colorMaxClubLvBar = new Color(240 / 255f, 113 / 255f, 45 / 255f, 255 / 255f);
    private Color _colorClubExpBar = Color.white;
    /// <summary>
    /// Seconds since the first Escape press of a pair; Update resets it after 5 seconds or on the
    /// second press.
    /// </summary>
    private float _intervalExitTime;

    /// <summary>
    /// Transform.Find returns null when a path is missing, so renaming any child in the prefab
    /// makes Init throw here instead of failing later.
    /// </summary>
    public override void Init () {
		base.Init ();

        Field = PanelTran.Find("Field").gameObject;

        _VIPIcon = PanelTran.Find("Top/VIPIcon").gameObject;

        _btnBack = PanelTran.Find ("Top/BtnBack").GetComponent<Button> ();
        _btnAddMoney = PanelTran.Find("Top/MoneyInfo/BtnAddMoney").GetComponent<Button>();
        _btnAddEnergy = PanelTran.Find("Top/EnergyInfo/BtnAddEnergy").GetComponent<Button>();
		_btnBoxerMenu = PanelTran.Find ("Top/BtnBoxer").GetComponent<Button> ();
		_btnGloveMenu = PanelTran.Find ("Top/BtnGloves").GetComponent<Button> ();
		_btnShortMenu = PanelTran.Find ("Top/BtnShort").GetComponent<Button> ();
        _btnSetting = PanelTran.Find ("Top/BtnSetting").GetComponent<Button> ();

        _BtnVipShow = PanelTran.Find("Top/VipShow").GetComponent<Button>();

        ZombieShow = PanelTran.Find("Top/ZombieShow").GetComponent<Button>();

        _txtMoney = PanelTran.Find("Top/MoneyInfo/TxtMoney").GetComponent<Text>();
        _txtEnergy = PanelTran.Find("Top/EnergyInfo/TxtEnergyCount").GetComponent<Text>();

        _txtEnergyRecoveryTime = PanelTran.Find("Top/EnergyInfo/TxtRecoveryTime").GetComponent<Text>();

        

        _goBoxerMenuActive = PanelTran.Find("Top/BtnBoxer/ImgActive").gameObject;
        _goGloveMenuActive = PanelTran.Find("Top/BtnGloves/ImgActive").gameObject;
        _goShortMenuActive = PanelTran.Find("Top/BtnShort/ImgActive").gameObject;
        _goBoxerMenuNormal = PanelTran.Find("Top/BtnBoxer/ImgNormal").gameObject;
        _goGloveMenuNormal = PanelTran.Find("Top/BtnGloves/ImgNormal").gameObject;
        _goShortMenuNormal = PanelTran.Find("Top/BtnShort/ImgNormal").gameObject;

        _canvasGroupSubDialogBlocking = PanelTran.Find("SubDialogBlocking").GetComponent<CanvasGroup>();
        
        _fiveStarWind = PanelTran.Find("FiveStarWind").gameObject;
        _btnFiveStarWind = PanelTran.Find("FiveStarWind/BtnFiveStar").GetComponent<Button>();
        _btnCloseFiveStarWind = PanelTran.Find("FiveStarWind/BtnClose").GetComponent<Button>();
        _txtFiveStarAward = PanelTran.Find("FiveStarWind/BtnFiveStar/TxtAward").GetComponent<Text>();

        _goNoAdv = PanelTran.Find("NoAdv").gameObject;
        _btnNoAdv = PanelTran.Find("NoAdv/BtnNoAdv").GetComponent<Button>();

        _posLoadingBoxerTipsMain = PanelTran.Find("BattleSubDialog/LoadingBoxerPos01");
        _posLoadingBoxerTipsShop = PanelTran.Find("InfoSubDialog/LoadingBoxerPos02");
        _animLoadingBoxerTips = PanelTran.Find("LoadingResourceTips").GetComponent<Animation>();

        _imgClubIcon = PanelTran.Find("Top/ClubInfo/IconClubFlag/ClubLogo").GetComponent<Image>();
        _imgClubColor = PanelTran.Find("Top/ClubInfo/IconClubFlag").GetComponent<Image>();
        _txtClubRank = PanelTran.Find("Top/ClubInfo/TxtRank").GetComponent<Text>();
        _txtClubScore = PanelTran.Find("Top/ClubInfo/TxtRank/Rank").GetComponent<Text>();
        _txtClubLv = PanelTran.Find("Top/ClubInfo/LevelBar/Level/TxtLevel").GetComponent<Text>();
        _imgClubExpBar = PanelTran.Find("Top/ClubInfo/LevelBar/Bar").GetComponent<Image>();
        _btnOpenClubInfo = PanelTran.Find("Top/ClubInfo/BtnOpenClubInfo").GetComponent<Button>();

        _VipShow = PanelTran.Find("Top/VipShow").gameObject;

        _anim = PanelTran.GetComponent<Animation>();

		// One boxer-info panel is created and handed to all three shop sub-dialogs, so they share
		// the same property display.
		_mainMenuBoxerInfo = new MainMenuBoxerInfo(PanelTran.Find("InfoSubDialog/MainMenuBoxerInfo").gameObject);

        _playSubDialog = new MainMenuPlaySubDialog();
        _playSubDialog.BindSubDialog(PanelTran.Find("BattleSubDialog").gameObject);

        _boxerSubDialog = new MainMenuBoxerSubDialog();
        // The boxer, glove and short sub-dialogs all bind to the same InfoSubDialog root, which is
        // why OnBtnClick hides the other two before showing one.
        _boxerSubDialog.BindSubDialog(PanelTran.Find("InfoSubDialog").gameObject);

        _gloveSubDialog = new MainMenuGloveSubDialog();
        _gloveSubDialog.BindSubDialog(PanelTran.Find("InfoSubDialog").gameObject);

        _shortSubDialog = new MainMenuShortSubDialog();
        _shortSubDialog.BindSubDialog(PanelTran.Find("InfoSubDialog").gameObject);

        _optionSubDialog = new MainMenuOptionSubDialog();
        _optionSubDialog.BindSubDialog(PanelTran.Find("OptionSubDialog").gameObject);
        
        _boxerSubDialog.BindMainMenuPropertyInfo(_mainMenuBoxerInfo);
        _gloveSubDialog.BindMainMenuPropertyInfo(_mainMenuBoxerInfo);
        _shortSubDialog.BindMainMenuPropertyInfo(_mainMenuBoxerInfo);

        // Each listener passes its own button, and OnBtnClick tells them apart by reference
        // comparison.
        _btnAddEnergy.onClick.AddListener(delegate { OnBtnClick(_btnAddEnergy); });
        _btnAddMoney.onClick.AddListener(delegate { OnBtnClick(_btnAddMoney); });
        _btnBack.onClick.AddListener (delegate {
			OnBtnClick (_btnBack);
		});
        _btnBoxerMenu.onClick.AddListener(delegate {
            OnBtnClick(_btnBoxerMenu);
        });
        _btnGloveMenu.onClick.AddListener(delegate {
            OnBtnClick(_btnGloveMenu);
        });
        _btnSetting.onClick.AddListener(delegate {
            OnBtnClick(_btnSetting);
        });
		_btnShortMenu.onClick.AddListener (delegate {
			OnBtnClick (_btnShortMenu);
		});
        _btnOpenClubInfo.onClick.AddListener(delegate {
            OnBtnClick (_btnOpenClubInfo);
        });

        _btnFiveStarWind.onClick.AddListener(delegate {
            OnBtnClick(_btnFiveStarWind);
        });

        _btnCloseFiveStarWind.onClick.AddListener(delegate {
            OnBtnClick(_btnCloseFiveStarWind);
        });

        _btnNoAdv.onClick.AddListener(delegate {
            OnBtnClick(_btnNoAdv);
        });
        _BtnVipShow.onClick.AddListener(delegate {
            OnBtnClick(_BtnVipShow);
        });
        ZombieShow.onClick.AddListener(delegate {
            OnBtnClick(ZombieShow);
        });

        // The end handlers unblock input after a transition; without them the blocking overlay set
        // when a clip starts would stay on.
        _animEventLoader = AnimationEventLoader.BuildBind(_anim);
        _animEventLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_MAIN_IN), 1, OnPlayDialogInEnd);
        _animEventLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_SHOP_IN), 1, OnPlayShopInEnd);
        _animEventLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_SHOP_OUT), 1, OnPlayShopOutEnd);
    }

	/// <summary>
	/// True when the next Escape press counts as the first of a pair.
	/// </summary>
	private bool _isFirstExit = true;
    /// <summary>
    /// Every subscription made here has a matching removal in AfterHide; showing twice without a
    /// hide would add each handler a second time, because += does not skip duplicates.
    /// </summary>
    public override void AfterShow()
    {
        base.AfterShow();
        ShowVip();
       
        ShowZombie();
        IsNeedCheckPayResult();
        PlayerDataManager.Instance.OpenEnergyRecoveryLogic();

        // Tips start hidden; PlayDialogIn hides them again, and OnPlayDialogInEnd shows them only
        // if ShowLoadingBoxerTips has set the flag.
        _animLoadingBoxerTips.gameObject.SetActive(false);

        ShowCameraMainMenu();
        ShowMoney();
        ShowEnery();

        ShowClubInfo();

        _playSubDialog.Show();

        PlayDialogIn();

        // Checked once now and again each time the evaluation award event fires, so the star
        // window disappears as soon as the award is granted.
        CheckToShowFiveStarWind();
        BaseDialog<EvaluationDialog>.Instance.OnGetEvaluationAwardEvent += CheckToShowFiveStarWind;

        _goNoAdv.SetActive(false);

        SaveDataManager.Instance.OnMoneyRefreshEvent += ShowMoney;
        SaveDataManager.Instance.OnEneryRefreshEvent += ShowEnery;

        // Update is driven by this timer delegate rather than by Unity, so the energy countdown
        // and Escape handling run only while the dialog is shown.
        UITimerManager.Instance.UpdateDelegateEvent += Update;
    }

    public override void AfterHide()
    {
        base.AfterHide();

        _playSubDialog.Hide();
        _gloveSubDialog.Hide();
        _shortSubDialog.Hide();
        _boxerSubDialog.Hide();
        _optionSubDialog.Hide();

        SaveDataManager.Instance.OnMoneyRefreshEvent -= ShowMoney;
        SaveDataManager.Instance.OnEneryRefreshEvent -= ShowEnery;

        PlayerDataManager.Instance.CloseEnergyRecoveryLogic();

        UITimerManager.Instance.UpdateDelegateEvent -= Update;
        BaseDialog<EvaluationDialog>.Instance.OnGetEvaluationAwardEvent -= CheckToShowFiveStarWind;
    }

    /// <summary>
    /// Escape handling: a first press calls ShowExit(false); a second press within 5 seconds calls
    /// ShowExit(true) and resets. For example, presses at t=0 and t=3 give false then true; presses
    /// at t=0 and t=6 give false twice, because the timer reset the pair at t&gt;5.
    /// </summary>
    public override void Update()
    {
        base.Update();

        ShowRecoveryEnergyTime();

        if (Input.GetKeyDown(KeyCode.Escape)) {

			if (Input.GetKeyDown(KeyCode.Escape)) {

				if (_isFirstExit) {
					LorroFenAdManager.Instance.ShowExit(false);
					_isFirstExit = false;
				} else {
					LorroFenAdManager.Instance.ShowExit(true);
					_isFirstExit = true;
					_intervalExitTime = 0;
				}

            }

        }

		// The timer advances only while waiting for a second press.
		if (!_isFirstExit) {
			_intervalExitTime += Time.deltaTime;
			if (_intervalExitTime > 5) {
				_isFirstExit = true;
				_intervalExitTime = 0;
			}
		}
    }

	/// <summary>
	/// At max level the bar is drawn full in orange, and the method returns before the division.
	/// Otherwise fill is current exp over the exp needed for the next level, e.g. 30 of 120 gives
	/// 0.25.
	/// </summary>
	public void ShowClubInfo()
    {
        _txtClubRank.text = LanguageManager.Instance.GetValue(1009014);
        _txtClubLv.text = SaveDataManager.Instance.CurClubLv.ToString();
        _txtClubScore.text = SaveDataManager.Instance.CurClubScore.ToString();

        _imgClubIcon.sprite = UITools.LoadSprite(SaveDataManager.Instance.CurClubLogoIconPath);
        _imgClubColor.sprite = UITools.LoadSprite(SaveDataManager.Instance.CurClubColorPath);

        if (SaveDataManager.Instance.IsMaxClubLv)
        {
            _imgClubExpBar.color = _colorMaxClubLvBar;
            _imgClubExpBar.fillAmount = 1;
            return;
        }

        _imgClubExpBar.color = _colorClubExpBar;

        int curUpClubExp = SaveDataManager.Instance.CurUpClubExp;
        _imgClubExpBar.fillAmount = (SaveDataManager.Instance.CurClubExp * 1.0f) / curUpClubExp;
    }

    private void ShowMoney()
    {
        _txtMoney.text = FormatMoney(SaveDataManager.Instance.Money);
    }

    private void ShowEnery()
    {
        _txtEnergy.text = FormatEnery(SaveDataManager.Instance.Energy);
    }

    /// <summary>
    /// N0 adds group separators and drops decimals, e.g. 1234567 becomes "1,234,567" under an en-US
    /// culture; the separator follows the current culture.
    /// </summary>
    private string FormatMoney(int money)
    {
        return string.Format("{0:N0}", money);
    }

    /// <summary>
    /// The denominator is fixed at 10, so 7 shows as "7/10" whatever the real cap.
    /// </summary>
    private string FormatEnery(int enery)
    {
        return enery.ToString() + "/" + 10;
    }

    /// <summary>
    /// ShowCameraMainMenu and ShowCameraReady check for null, but PlayShopIn, PlayShopOut and the
    /// culling-mask setter use _cameraMaineMenu directly, so this must run before those.
    /// </summary>
    public void BindCamera(MainMenuCamera cameraMainMenu, Camera cameraReady)
    {
        _cameraMaineMenu = cameraMainMenu;
        _cameraReady = cameraReady;
    }

    /// <summary>
    /// Switches so that only the main menu camera of the two is active; ShowCameraReady does the
    /// reverse.
    /// </summary>
    public void ShowCameraMainMenu()
    {
        if (_cameraReady != null)
            _cameraReady.gameObject.SetActive(false);

        if (_cameraMaineMenu != null)
            _cameraMaineMenu.gameObject.SetActive(true);
    }

    public void ShowCameraReady()
    {
        if (_cameraMaineMenu != null)
            _cameraMaineMenu.gameObject.SetActive(false);

        if (_cameraReady != null)
            _cameraReady.gameObject.SetActive(true);
    }

    public void SetCameraMainMenuRoleCullingMaskVisible(bool isVisible)
    {
        _cameraMaineMenu.SetRoleCullingVisible(isVisible);
    }

    public void BindMainMenuStartInComm(MainMenuStartIn mainMenuStartIn)
    {
        _mainMenuStartIn = mainMenuStartIn;
    }

    /// <summary>
    /// Blocks sub-dialog input while the intro plays and moves the tips to the play-view anchor;
    /// OnPlayDialogInEnd lifts the block.
    /// </summary>
    private void PlayDialogIn()
    {
        _anim.Play(ANIM_NAME_MAIN_IN);
        _animLoadingBoxerTips.gameObject.SetActive(false);
        SetLoadingBoxerTipsPos(_posLoadingBoxerTipsMain);
        SetSubDialogBlockingVisble(true);
    }

    /// <summary>
    /// Runs from the intro clip's end event: unblocks input, starts the competition-button clip and
    /// restores the tips if they were requested.
    /// </summary>
    private void OnPlayDialogInEnd()
    {
        SetSubDialogBlockingVisble(false);
        PlayCompetitionAnim();
        if (isShowLoadingBoxerTips) _animLoadingBoxerTips.gameObject.SetActive(true);
    }

    private void PlayCompetitionAnim()
    {
        _anim.Play(ANIM_NAME_COMPETITION);
    }

    /// <summary>
    /// Entered only from the play view. The play sub-dialog stays visible during the clip and is
    /// hidden in OnPlayShopInEnd, so it animates out rather than vanishing.
    /// </summary>
    private void PlayShopIn()
    {
        SetSubDialogBlockingVisble(true);
        _anim.Play(ANIM_NAME_SHOP_IN);
        _animLoadingBoxerTips.gameObject.SetActive(false);
        SetLoadingBoxerTipsPos(_posLoadingBoxerTipsShop);
        _cameraMaineMenu.PlayShowViewAnim(); 
    }

    private void OnPlayShopInEnd()
    {
        SetSubDialogBlockingVisble(false);
        _playSubDialog.Hide();
        if (isShowLoadingBoxerTips) _animLoadingBoxerTips.gameObject.SetActive(true);
    }

    /// <summary>
    /// The back button shows the play sub-dialog before calling this, and the shop sub-dialogs are
    /// hidden only when the clip ends, in OnPlayShopOutEnd.
    /// </summary>
    private void PlayShopOut()
    {
        SetSubDialogBlockingVisble(true);
        _anim.Play(ANIM_NAME_SHOP_OUT);
        _animLoadingBoxerTips.gameObject.SetActive(false);
        SetLoadingBoxerTipsPos(_posLoadingBoxerTipsMain);
        _cameraMaineMenu.PlayBackOriginalViewAnim();
    }

    private void OnPlayShopOutEnd()
    {
        SetSubDialogBlockingVisble(false);
        PlayCompetitionAnim();
        HideShopDialog();
        if (isShowLoadingBoxerTips) _animLoadingBoxerTips.gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets all three tab buttons to their normal image and then highlights at most one; Play
    /// leaves all normal. Only the three shop types show the banner.
    /// </summary>
    public void ActiveSubDialogImg(SubDialogType subDialogType)
    {
        _goBoxerMenuActive.SetActive(false);
        _goGloveMenuActive.SetActive(false);
        _goShortMenuActive.SetActive(false);

        _goBoxerMenuNormal.SetActive(true);
        _goGloveMenuNormal.SetActive(true);
        _goShortMenuNormal.SetActive(true);

        switch (subDialogType)
        {
            case SubDialogType.Play:
                break;
            case SubDialogType.Boxer:
                _goBoxerMenuActive.SetActive(true);
                _goBoxerMenuNormal.SetActive(false);
                break;
            case SubDialogType.Glove:
                _goGloveMenuActive.SetActive(true);
                _goGloveMenuNormal.SetActive(false);
                break;
            case SubDialogType.Short:
                _goShortMenuActive.SetActive(true);
                _goShortMenuNormal.SetActive(false);
                break;
        }

        if (subDialogType == SubDialogType.Boxer || subDialogType == SubDialogType.Glove || subDialogType == SubDialogType.Short)
            LorroFenAdManager.Instance.ShowBanner(80, "main");
    }

    /// <summary>
    /// Hides only the shop sub-dialogs that are visible, then hides the banner that
    /// ActiveSubDialogImg shows for shop tabs.
    /// </summary>
    public void HideShopDialog()
    {
        if (_boxerSubDialog.IsVisble) _boxerSubDialog.Hide();
        if (_gloveSubDialog.IsVisble) _gloveSubDialog.Hide();
        if (_shortSubDialog.IsVisble) _shortSubDialog.Hide();

        LorroFenAdManager.Instance.HideBanner();
    }

    public enum SubDialogType {
        Play,
        Glove,
        Short,
        Boxer
    }

    /// <summary>
    /// With blocksRaycasts true the overlay's graphics catch clicks, so sub-dialog widgets beneath
    /// it cannot be pressed during a transition; false lets clicks pass.
    /// </summary>
    private void SetSubDialogBlockingVisble(bool isVisble)
    {
        _canvasGroupSubDialogBlocking.blocksRaycasts = isVisble;
    }

    /// <summary>
    /// Each shop tab records whether the play view was visible before swapping sub-dialogs: only a
    /// move from the play view plays the shop-in transition, while switching between shop tabs just
    /// swaps panels. The last four branches play no click sound.
    /// </summary>
    private void OnBtnClick(Button btn)
    {
        if (btn == _btnBack)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            _playSubDialog.Show();
            PlayShopOut();
        }
        else if (btn == _btnAddEnergy)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            TipsDialog.Instance.BuyEnergyTips();
        }
        else if (btn == _btnAddMoney)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            TipsDialog.Instance.BuyMoneyTips();
        }
        else if (btn == _btnBoxerMenu)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            bool isShowAnim = _playSubDialog.IsVisble;

            _shortSubDialog.Hide();
            _gloveSubDialog.Hide();

            _boxerSubDialog.Show();

            if (isShowAnim) PlayShopIn();
        }
        else if (btn == _btnGloveMenu)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            bool isShowAnim = _playSubDialog.IsVisble;

            _boxerSubDialog.Hide();
            _shortSubDialog.Hide();

            _gloveSubDialog.Show();

            if (isShowAnim) PlayShopIn();
        }
        else if (btn == _btnShortMenu)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            bool isShowAnim = _playSubDialog.IsVisble;

            _boxerSubDialog.Hide();
            _gloveSubDialog.Hide();

            _shortSubDialog.Show();

            if (isShowAnim) PlayShopIn();
        } 
        else if (btn == _btnSetting)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            _optionSubDialog.Show();
        }
        else if(btn == _btnOpenClubInfo)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            ClubInfoDialog.Instance.PlayAnimDialogIn();
            ClubInfoDialog.Instance.SetHierarchy(true,0);
            LorroFenAdManager.Instance.OnEvent("RankNum");
        }
        else if(btn == _btnCloseFiveStarWind)
        {
            CloseFiveStarWind();
        }
        else if(btn == _btnFiveStarWind)
        {
            BaseDialog<EvaluationDialog>.Instance.PlayAnimIn();
        }
        else if(btn == _btnNoAdv)
        {
            // The flag is set before PlayAnimIn so the dialog has it when it opens.
            BaseDialog<SuperPackageOrAdvDialog>.Instance.SetSuperPackageOrNoAdv = false;
            BaseDialog<SuperPackageOrAdvDialog>.Instance.PlayAnimIn();
        }
        else if(btn == _BtnVipShow)
        {
            BaseDialog<VipDialog>.Instance.PlayAnimIn();
            BaseDialog<VipDialog>.Instance.SetHierarchy(true, 0);
            BaseDialog<VipDialog>.Instance.RefreshVipBtnState();
        }
        else if(btn == ZombieShow)
        {
            BaseDialog<ZombieDialog>.Instance.Show();
            BaseDialog<ZombieDialog>.Instance.SetHierarchy(true, 0);
        }
    }

    /// <summary>
    /// Reparenting and zeroing the local position makes the tips sit exactly on the given anchor.
    /// </summary>
    private void SetLoadingBoxerTipsPos(Transform parent)
    {
        _animLoadingBoxerTips.transform.SetParent(parent);
        _animLoadingBoxerTips.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The implicit bool test is Unity's destroyed-object check. Setting the flag makes each later
    /// transition restore the tips, and the role layer of the main menu camera is hidden while they
    /// show.
    /// </summary>
    public void ShowLoadingBoxerTips()
    {
        if (!_animLoadingBoxerTips)
        {
            return;
        }
        isShowLoadingBoxerTips = true;
        _animLoadingBoxerTips.Play(ANIM_NAME_LOADING_BOXER);
        _animLoadingBoxerTips.gameObject.SetActive(true);

        SetCameraMainMenuRoleCullingMaskVisible(false);

    }

    /// <summary>
    /// Clears the flag so transitions stop restoring the tips, and shows the role layer again.
    /// </summary>
    public void HideLoadingBoxerTips()
    {
        if (!_animLoadingBoxerTips)
        {
            return;
        }
        isShowLoadingBoxerTips = false;
        _animLoadingBoxerTips.Stop();
        _animLoadingBoxerTips.gameObject.SetActive(false);
        SetCameraMainMenuRoleCullingMaskVisible(true);
    }

    /// <summary>
    /// Called every tick from Update; a full bar shows a fixed localized text, and otherwise the
    /// remaining seconds are formatted into a localized countdown.
    /// </summary>
    private void ShowRecoveryEnergyTime()
    {
        if (SaveDataManager.Instance.IsFullEnergy)
        {
            _txtEnergyRecoveryTime.text = LanguageManager.Instance.GetValue(1001036);
        }
        else
        {
            _txtEnergyRecoveryTime.text = LanguageManager.Instance.GetValueToFormat(1001035, FormatSecondToMinSec(PlayerDataManager.Instance.RecoveryEnergySecond));
        }
    }

    /// <summary>
    /// Pads minutes and seconds to two digits, e.g. 125 gives 2 and 5, so "02:05"; 725 gives
    /// "12:05". Minutes are not capped, so 6000 gives "100:00".
    /// </summary>
    private string FormatSecondToMinSec(int second)
    {
        int minute = second / 60;
        int sec = second % 60;

        string re = string.Empty;

        if (minute < 10)
        {
            re += "0" + minute;
        }
        else
        {
            re += minute;
        }
        re += ":";
        if (sec < 10)
        {
            re += "0" + sec;
        }
        else
        {
            re += sec;
        }

        return re;
    }

    /// <summary>
    /// Shows the star window only if the "showMarket" switch is on, the award has not been received
    /// and the player has not closed it; in either hidden case the evaluation dialog is hidden too.
    /// The window is set active first and then corrected by the inner branches.
    /// </summary>
    public void CheckToShowFiveStarWind () {

        if (LorroFenAdManager.Instance.CanShowSwich ("showMarket")) {

            _fiveStarWind.SetActive (true);

            if (PlayerPrefsTools.HaveGetEvaluationAward) {
                _fiveStarWind.SetActive (false);
                BaseDialog<EvaluationDialog>.Instance.Hide ();
            } else {
                if (!PlayerDataManager.Instance.ClosedFiveStarWind) {
                    _txtFiveStarAward.text = 1000.ToString ();
                    _fiveStarWind.SetActive (true);
                } else {
                    _fiveStarWind.SetActive (false);
                    BaseDialog<EvaluationDialog>.Instance.Hide ();
                }
            }


        } else {
            _fiveStarWind.SetActive (false);
        }

    }

    /// <summary>
    /// Records the close through the player data manager, so CheckToShowFiveStarWind keeps the
    /// window hidden afterwards.
    /// </summary>
    private void CloseFiveStarWind()
    {
        _fiveStarWind.SetActive(false);
        PlayerDataManager.Instance.DoneCloseFiveStarWind();
    }

    /// <summary>
    /// Returns false at the first visible dialog of any other type; with no such dialog, or an
    /// empty dictionary, it returns true.
    /// </summary>
    private bool IsOnlyShowMainmenuDialog()
    {
        foreach(IBaseDialog dialog in UIManager.Instance.DicDialogs.Values)
        {
            if (dialog.IsVisble && dialog.DialogType != UIDialogType.MainMenu) return false;
        }
        return true;
    }

    public void HideNoAdvIcon()
    {
        _goNoAdv.SetActive(false);
    }

    /// <summary>
    /// With the "pay_estimate" switch on, a VIP player sees the VIP icon and others see the VIP
    /// button; with it off, both are hidden.
    /// </summary>
    public void ShowVip()
    {
        if (LorroFenAdManager.Instance.CanShowSwich("pay_estimate"))
        {
            if (SaveDataManager.Instance.IsVip)
            {
                _VipShow.SetActive(false);
                _VIPIcon.gameObject.SetActive(true);
            }
            else
            {
                _VipShow.SetActive(true);
                _VIPIcon.gameObject.SetActive(false);
            }

        }
        else
        {
            _VipShow.SetActive(false);
            _VIPIcon.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// The zombie button shows only while the switch is on and the purchase flag is not 1; any
    /// other value, including 0, counts as not bought.
    /// </summary>
    public void ShowZombie()
    {
        if (LorroFenAdManager.Instance.CanShowSwich("pay_estimate"))
        {
            Debug.Log(SaveDataManager.Instance.IsHasBuyZombieBag);
            if (SaveDataManager.Instance.IsHasBuyZombieBag == 1)
            {

                ZombieShow.gameObject.SetActive(false);
            }
            else
            {
                ZombieShow.gameObject.SetActive(true);
            }

        }
        else
        {
            ZombieShow.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 检查上一次支付结果
    /// </summary>
    private void IsNeedCheckPayResult()
    {
        LorroFenAdManager.Instance.CheckPay();
    }
}
