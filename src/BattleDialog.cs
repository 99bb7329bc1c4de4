/*
 * Drives the in-match HUD for two boxers, a blue and a red side. Init looks up the HP and stamina
 * bars, their backgrounds, the countdown and round texts, and wraps them in flash and fill-lerp
 * helpers. AfterShow subscribes this dialog's Update and every helper's Update to UITimerManager's
 * per-frame event, and AfterHide removes them. Each frame, Update turns the bound BoxerState
 * values into bar fill, flashing, stamina colour and trailing lag bars. In General competitions it
 * also shows the countdown and round. BindBoxerState must be called before a side's bars change.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleDialog : BaseDialog<BattleDialog> {
	const string ANIM_NAME_IN = "UI_Bettle_In";
	const string ANIM_NAME_OUT = "UI_Bettle_Out";
	const string ANIM_NAME_PRACTICE_IN = "UI_Bettle_PracticeIn";

	BoxerState _blueState;
	public BoxerState _redState;

	string _blueName;
	string _redName;

	Button _btnPause;
	

	Animation _anim;

	public GameObject AlievePanel;
	Button _btnAlieve;
	Button _btnQuit;

	const float IMG_FILLAMOUNT_LERP_TIME = 5f;

	Image _imgBlueHp;
	Image _imgBlueStamina;
	Image _imgBlueStaminaLerp;
	public Image _imgBlueHpLerp;

	Image _imgRedHp;
	Image _imgRedStamina;
	Image _imgRedStaminaLerp;
	Image _imgRedHpLerp;

	Image _imgBlueHpBg;
	Image _imgBlueStaminaBg;
	Image _imgRedHpBg;
	Image _imgRedStaminaBg;

	FlashImg _blueFlashImgHp;
	FlashImg _blueFlashImgStamina;
	FlashImg _redFlashImgHp;
	FlashImg _redFlashImgStamina;

	FillAmountLerpImg _blueFillAmountLerpImgHp;
	FillAmountLerpImg _blueFillAmountLerpImgStamina;
	FillAmountLerpImg _redFillAmountLerpImgHp;
	FillAmountLerpImg _redFillAmountLerpImgStamina;

	Color _staminaColorHei = Color.white;
	Color _staminaColoMid = new Color(255f / 255f, 111f / 255f, 0, 1);
	Color _staminaColorLow = new Color(221f / 255f, 0, 0, 1);

	const float STAMINA_MID_CRITICAL = 0.4f;
	const float STAMINA_LOW_CRITICAL = 0.1f;
	const float HP_FLASH_CRITICAL = 0.2f;
	const float STAMINA_FLASH_CRITICAL = 0.1f;
	const float FLASH_TIME = 0.2f;

	Text _txtCountDown;
	FlashTxt _countDownFlash;
	const float COUNT_DOWN_TIME_FLASH_CRITICAL = 10f;

	Text _txtRound;
	
	public override void Init() {
		base.Init();
        Debug.Log(DamageDeciderManager.Instance.BlueBoxerStateCode);
        Debug.Log(DamageDeciderManager.Instance.RedBoxerStateCode);
        // Paths must match the prefab hierarchy under PanelTran; if Transform.Find returns null,
        // the GetComponent call throws NullReferenceException.
        AlievePanel = PanelTran.Find("AlievePanel").gameObject;
        _btnPause = PanelTran.Find("Btn_Pause").GetComponent<Button>();
        _btnAlieve = PanelTran.Find("AlievePanel/Image/_btnAlieve").GetComponent<Button>();
        _btnQuit = PanelTran.Find("AlievePanel/Image/_btnQuit").GetComponent<Button>();

        _imgBlueHp = PanelTran.Find("PlayerInfo/Img_Hp").GetComponent<Image>();
        _imgBlueStamina = PanelTran.Find("PlayerInfo/Img_Stamina").GetComponent<Image>();
        _imgBlueHpLerp = PanelTran.Find("PlayerInfo/Img_HpLerp").GetComponent<Image>();
        _imgBlueStaminaLerp = PanelTran.Find("PlayerInfo/Img_StaminaLerp").GetComponent<Image>();
        _imgBlueHpBg = PanelTran.Find("PlayerInfo/Img_HpBg").GetComponent<Image>();
        _imgBlueStaminaBg = PanelTran.Find("PlayerInfo/Img_StaminaBg").GetComponent<Image>();

        _imgRedHp = PanelTran.Find("EnemyInfo/Img_Hp").GetComponent<Image>();
        _imgRedStamina = PanelTran.Find("EnemyInfo/Img_Stamina").GetComponent<Image>();
        _imgRedHpLerp = PanelTran.Find("EnemyInfo/Img_HpLerp").GetComponent<Image>();
        _imgRedStaminaLerp = PanelTran.Find("EnemyInfo/Img_StaminaLerp").GetComponent<Image>();
        _imgRedHpBg = PanelTran.Find("EnemyInfo/Img_HpBg").GetComponent<Image>();
        _imgRedStaminaBg = PanelTran.Find("EnemyInfo/Img_StaminaBg").GetComponent<Image>();

        _blueFlashImgHp = new FlashImg(_imgBlueHpBg, Color.white, Color.red, FLASH_TIME);
        _blueFlashImgStamina = new FlashImg(_imgBlueStaminaBg, Color.white, Color.red, FLASH_TIME);
        _redFlashImgHp = new FlashImg(_imgRedHpBg, Color.white, Color.red, FLASH_TIME);
        _redFlashImgStamina = new FlashImg(_imgRedStaminaBg, Color.white, Color.red, FLASH_TIME);

        // The HP lerp helpers get an extra true argument that the stamina helpers do not, so the
        // two bar types are configured differently.
        _blueFillAmountLerpImgHp = new FillAmountLerpImg(_imgBlueHpLerp, IMG_FILLAMOUNT_LERP_TIME, true);
        _blueFillAmountLerpImgStamina = new FillAmountLerpImg(_imgBlueStaminaLerp, IMG_FILLAMOUNT_LERP_TIME);
        _redFillAmountLerpImgHp = new FillAmountLerpImg(_imgRedHpLerp, IMG_FILLAMOUNT_LERP_TIME, true);
        _redFillAmountLerpImgStamina = new FillAmountLerpImg(_imgRedStaminaLerp, IMG_FILLAMOUNT_LERP_TIME);

        _txtCountDown = PanelTran.Find("Center/Txt_Time").GetComponent<Text>();
        _countDownFlash = new FlashTxt(_txtCountDown, Color.white, Color.red, FLASH_TIME);

        _txtRound = PanelTran.Find("Center/Txt_Round").GetComponent<Text>();

        _anim = PanelTran.GetComponent<Animation>();

		// Only the pause and the AlievePanel button are wired here, and both go through the shared
		// OnBtnClick.
		_btnPause.onClick.AddListener(() => OnBtnClick(_btnPause));
		_btnAlieve.onClick.AddListener(() => OnBtnClick(_btnAlieve));
	}

	/// <summary>
	/// Does not call the base implementation: the panel accepts raycasts but starts at alpha 0.
	/// </summary>
	public override void CanvasShowLogic() {
		_canvasGroup.blocksRaycasts = true;
		_canvasGroup.alpha = 0f;
	}

	public override void CanvasHideLogic() {
		base.CanvasHideLogic();
		if(_anim) {
			_anim.Stop();
		}
	}

	public override void AfterShow() {
		base.AfterShow();

		// Every += here must have a matching -= in AfterHide. Without it, handlers keep running
		// after hide, and each further show adds another copy, so each one runs several times per
		// frame.
		UITimerManager.Instance.UpdateDelegateEvent += Update;
		UITimerManager.Instance.UpdateDelegateEvent += _blueFlashImgHp.Update;
		UITimerManager.Instance.UpdateDelegateEvent += _blueFlashImgStamina.Update;
		UITimerManager.Instance.UpdateDelegateEvent += _redFlashImgHp.Update;
		UITimerManager.Instance.UpdateDelegateEvent += _redFlashImgStamina.Update;
		UITimerManager.Instance.UpdateDelegateEvent += _blueFillAmountLerpImgHp.Update;
		UITimerManager.Instance.UpdateDelegateEvent += _blueFillAmountLerpImgStamina.Update;
		UITimerManager.Instance.UpdateDelegateEvent += _redFillAmountLerpImgHp.Update;
		UITimerManager.Instance.UpdateDelegateEvent += _redFillAmountLerpImgStamina.Update;
		UITimerManager.Instance.UpdateDelegateEvent += _countDownFlash.Update;

		// These are initial texts only; Update overwrites both every frame while the competition
		// type stays General.
		if(CompetitionManager.Instance.CompetionType == CompetitionType.General) {
			_txtCountDown.text = LanguageManager.Instance.GetValue(1003002);
			_txtRound.text = LanguageManager.Instance.GetValue(1003003);
		}
	}

	public override void AfterHide() {
		base.AfterHide();

		UITimerManager.Instance.UpdateDelegateEvent -= Update;
		UITimerManager.Instance.UpdateDelegateEvent -= _blueFlashImgHp.Update;
		UITimerManager.Instance.UpdateDelegateEvent -= _blueFlashImgStamina.Update;
		UITimerManager.Instance.UpdateDelegateEvent -= _redFlashImgHp.Update;
		UITimerManager.Instance.UpdateDelegateEvent -= _redFlashImgStamina.Update;
		UITimerManager.Instance.UpdateDelegateEvent -= _blueFillAmountLerpImgHp.Update;
		UITimerManager.Instance.UpdateDelegateEvent -= _blueFillAmountLerpImgStamina.Update;
		UITimerManager.Instance.UpdateDelegateEvent -= _redFillAmountLerpImgHp.Update;
		UITimerManager.Instance.UpdateDelegateEvent -= _redFillAmountLerpImgStamina.Update;
		UITimerManager.Instance.UpdateDelegateEvent -= _countDownFlash.Update;
	}
	
	public override void Update() {
        base.Update();

		// A side is skipped until BindBoxerState has given it a state. Image.fillAmount clamps to
		// 0..1, so every threshold below compares against the clamped ratio.
		if(_blueState) {
			_imgBlueHp.fillAmount = _blueState.CurHp / _blueState.Hp;
			_imgBlueStamina.fillAmount = _blueState.CurStamina / _blueState.Stamina;

			// Order matters: fill amounts are written first, so flashing, colour and lerp all read
			// this frame's values.
			FlashLogic(_imgBlueHp, _blueFlashImgHp, HP_FLASH_CRITICAL);
			FlashLogic(_imgBlueStamina, _blueFlashImgStamina, STAMINA_FLASH_CRITICAL);

			StaminaImgChangeColorLogic(_imgBlueStamina);
			LerpFillAmountLogic(_blueFillAmountLerpImgHp, _imgBlueHpLerp, _imgBlueHp);
			LerpFillAmountLogic(_blueFillAmountLerpImgStamina, _imgBlueStaminaLerp, _imgBlueStamina);
		}

		if(_redState) {
			_imgRedHp.fillAmount = _redState.CurHp / _redState.Hp;
			_imgRedStamina.fillAmount = _redState.CurStamina / _redState.Stamina;
			
			FlashLogic(_imgRedHp, _redFlashImgHp, HP_FLASH_CRITICAL);
			FlashLogic(_imgRedStamina, _redFlashImgStamina, STAMINA_FLASH_CRITICAL);

			StaminaImgChangeColorLogic(_imgRedStamina);
			LerpFillAmountLogic(_redFillAmountLerpImgHp, _imgRedHpLerp, _imgRedHp);
			LerpFillAmountLogic(_redFillAmountLerpImgStamina, _imgRedStaminaLerp, _imgRedStamina);
		}

		switch(CompetitionManager.Instance.CompetionType) {
			case CompetitionType.General: 
				_txtCountDown.text = FormatCountDown(CompetitionManager.Instance.CurCountDown);
				// The countdown is truncated to whole seconds before comparing. At 10.9 seconds it
				// becomes 10, which is ≤ 10, so flashing starts when the text first reads 00:10.
				FlashLogic((int)CompetitionManager.Instance.CurCountDown, _countDownFlash, COUNT_DOWN_TIME_FLASH_CRITICAL);
				_txtRound.text = LanguageManager.Instance.GetValue(1003001) + " " + CompetitionManager.Instance.CurRound;

				break;
			case CompetitionType.Practice: break;
		}
	}

	public void PlayDialogShowAnim() {
		Show();
		_anim.Play(ANIM_NAME_IN);
	}
	
	/// <summary>
	/// Only disables input and starts the out animation; it does not call Hide itself.
	/// </summary>
	public void PlayDialogHideAnim() {
		_canvasGroup.blocksRaycasts = false;
		_anim.Play(ANIM_NAME_OUT);
	}

	public void PlayDialogShowPracticeIn() {
		Show();
		_anim.Play(ANIM_NAME_PRACTICE_IN);
	}

	/// <summary>
	/// At HP_FLASH_CRITICAL 0.2, a bar at 0.2 flashes and one at 0.21 stops. The helper is switched
	/// on or off every frame, never left unchanged.
	/// </summary>
	void FlashLogic(Image checkImg, FlashImg flashImg, float critical) {
		if(checkImg.fillAmount <= critical) {
			flashImg.OpenFlash();
		} else {
			flashImg.CloseFlash();
		}
	}

	void FlashLogic(float second, FlashTxt flashtxt, float critical) {
		if(second <= critical) {
			flashtxt.OpenFlash();
		} else {
			flashtxt.CloseFlash();
		}
	}

	/// <summary>
	/// Above 0.4 the bar is white, and at or below 0.1 it is the low red. In between it blends from
	/// low red to mid orange.
	/// </summary>
	void StaminaImgChangeColorLogic(Image staminaImg) {
		if(staminaImg.fillAmount > STAMINA_MID_CRITICAL) {
			staminaImg.color = _staminaColorHei;
		}
		else if(staminaImg.fillAmount <= STAMINA_MID_CRITICAL && staminaImg.fillAmount > STAMINA_LOW_CRITICAL) {
			// Rescales the 0.1..0.4 band to 0..1. Fill 0.25 gives (0.25 - 0.1) / 0.3 = 0.5,
			// halfway between the two colours. Fill 0.4 gives exactly the mid colour.
			float fillAmount = staminaImg.fillAmount - STAMINA_LOW_CRITICAL;
			fillAmount = fillAmount / (STAMINA_MID_CRITICAL - STAMINA_LOW_CRITICAL);
			staminaImg.color = Color.Lerp(_staminaColorLow, _staminaColoMid, fillAmount);
		} else {
			staminaImg.color = _staminaColorLow;
		}
	}

	/// <summary>
	/// The lag bar only animates downward. When it sits above the live bar, as after damage, a lerp
	/// toward the live value starts. On equal or rising values it stops and snaps to match.
	/// </summary>
	void LerpFillAmountLogic(FillAmountLerpImg fillAmountLerpImg, Image lerpImg, Image checkImg) {
		if(lerpImg.fillAmount > checkImg.fillAmount) {
			fillAmountLerpImg.OpenLerp(checkImg.fillAmount);
		} else {
			fillAmountLerpImg.CloseLerp();
			lerpImg.fillAmount = checkImg.fillAmount;
		}
	}

	void OnBtnClick(Button btn) {
		if(btn == _btnPause) {
			// Input is disabled and the game paused before the pause dialog opens. Whatever
			// resumes play must undo both.
			CompetitionManager.Instance.SwitchEasyTouch(false);
			UtilsTools.PauseGame();            
            BaseDialog<PauseDialog>.Instance.Show();
            BaseDialog<PauseDialog>.Instance.SetHierarchy(true, 0);
        }
	}
	
	/// <summary>
	/// Stores references only. Update reads CurHp/Hp and CurStamina/Stamina from these objects live
	/// every frame.
	/// </summary>
	public void BindBoxerState(string blueName, BoxerState blueState, string redName, BoxerState redState) {
		_blueState = blueState;
		_redState = redState;
		_blueName = blueName;
		_redName = redName;
	}

	/// <summary>
	/// Truncates to whole seconds and zero-pads both parts. 125.7 gives m = 2, s = 5, so "02:05".
	/// 605 gives "10:05". Minutes are never wrapped, so 6000 seconds gives "100:00".
	/// </summary>
	string FormatCountDown(float time) {
		int m = (int)time / 60;
		int s = (int)time % 60;

		string formatString = string.Empty;
		if(m >= 10) {
			formatString += m + ":";
		} else {
			formatString += "0" + m + ":";
		}

		if(s >= 10) {
			formatString += s;
		} else {
			formatString += "0" + s;
		}
		return formatString;
	}
}
