/*
 * Shows a reward popup with an item icon and text, an OK or close path, and an optional watch-ad
 * button that doubles the reward. ShowBonusGetItemTips fills the content, stores the caller's
 * callbacks, and plays the in animation. Callbacks registered in Init chain the in clip into the
 * standby twinkle, and make the out clip hide the dialog when it ends. OK and close both play the
 * out clip and run the OK callback. The ad button runs the double callback after a video finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusDialog : BaseDialog<BonusDialog> {
	const string ANIM_NAME_DIALOG_IN = "UI_BonusDialog_In";
	const string ANIM_NAME_DIALOG_OUT = "UI_BonusDialog_Out";
	const string ANIM_NAME_DIALOG_STANDBY = "UI_BonusDialog_Twinkle";

	Text _txtTitle;
	Text _txtDes;

	MultiImageButton _btnOk;
	Text _txtBtnOk;

	MultiImageButton _btnWathchAdDouble;
	Text _txtBtnWathchAdDouble;

	Image _imgItemIcon;
	Animation _anim;

	Button _btnClose;

	/// <summary>
	/// Callbacks are stored per call of ShowBonusGetItemTips and replaced by the next call; either
	/// may be null.
	/// </summary>
	public delegate void OnClickHandle();

	OnClickHandle _onBtnOkClickHandle;
	OnClickHandle _onBtnAdDoubleClickHandle;
	
	public override void Init() {
		base.Init();

		_txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();
		_txtDes = PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();
		_btnOk = PanelTran.Find("Window/Content/BtnOk").GetComponent<MultiImageButton>();
		_btnWathchAdDouble = PanelTran.Find("Window/Content/BtnWatchVideos").GetComponent<MultiImageButton>();
		_txtBtnOk = PanelTran.Find("Window/Content/BtnOk/TxtBtn").GetComponent<Text>();
		_txtBtnWathchAdDouble = PanelTran.Find("Window/Content/BtnWatchVideos/TxtBtn").GetComponent<Text>();

		_imgItemIcon = PanelTran.Find("Window/Content/ImgIcon").GetComponent<Image>();

		_btnClose = PanelTran.Find("BtnClose").GetComponent<Button>();

		_btnOk.onClick.AddListener(() => OnBtnClick(_btnOk));
		_btnClose.onClick.AddListener(() => OnBtnClick(_btnClose));
		_btnWathchAdDouble.onClick.AddListener(() => OnBtnClick(_btnWathchAdDouble));
		
		_anim = PanelTran.GetComponent<Animation>();

		AnimationEventLoader animEventLoader = AnimationEventLoader.BuildBind(_anim);
		// Both events sit at position 1f of their clips. Without them, the dialog would never
		// reach the standby loop or hide after the out clip.
		animEventLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_DIALOG_IN), 1f, OnAnimInEndCallBack);
		animEventLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_DIALOG_OUT), 1f, OnAnimOutEndCallBack);
	}
	public override void CanvasHideLogic() {
		base.CanvasHideLogic();
		if(_anim) {
			_anim.Stop();
		}
	}

	public override void AfterShow() {
		base.AfterShow();
		_txtTitle.text = LanguageManager.Instance.GetValue(1017001);
		_txtBtnOk.text = LanguageManager.Instance.GetValue(1017003);
		_txtBtnWathchAdDouble.text = LanguageManager.Instance.GetValue(1017004);
		// The ad button appears only when both the player flag and the "incentive_ad" switch allow
		// it. It is made interactable again here because a previous click disabled it.
		if(PlayerDataManager.Instance.HaveVideoAdAwardDouble && YunBuAdManager.Instance.CanShowSwich("incentive_ad")){
			_btnWathchAdDouble.gameObject.SetActive(true);
			_btnWathchAdDouble.interactable = true;
		} else {
			_btnWathchAdDouble.gameObject.SetActive(false);
		}
	}

	public override void AfterHide() {
		base.AfterHide();
	}

	/// <summary>
	/// Resolves the item's icon path and localized name from its id, then defers to the string
	/// overload.
	/// </summary>
	public void ShowBonusGetItemTips(int itemId, int count, OnClickHandle onBtnOkClickHandle = null, OnClickHandle onBtnAdDoubleClickHandle = null) {
		ItemContent itemContent = UtilsTools.FindItemContent(itemId);
		string itemName = LanguageManager.Instance.GetValue(itemContent.NameId);
		ShowBonusGetItemTips(itemContent.IconPath, itemName, count, onBtnOkClickHandle, onBtnAdDoubleClickHandle);
	}

	public void ShowBonusGetItemTips(string spritepath, string name, int count, OnClickHandle onBtnOkClickHandle = null, OnClickHandle onBtnAdDoubleClickHandle = null) {
		UISounds.Instance.PlaySound(UISounds.UISoundType.GetItem);
		Show();
		_imgItemIcon.sprite = UITools.LoadSprite(spritepath);
		// Text key 1017002 is a format string taking the item name and then the count.
		_txtDes.text = LanguageManager.Instance.GetValueToFormat(1017002, new string[] { name, count.ToString() });

		_onBtnOkClickHandle = onBtnOkClickHandle;
		_onBtnAdDoubleClickHandle = onBtnAdDoubleClickHandle;

		PlayAnimDialogIn();
	}

	void PlayAnimDialogIn() {
		_anim.Play(ANIM_NAME_DIALOG_IN);
	}

	void OnAnimInEndCallBack() {
		PlayAnimStandBy();
	}

	void PlayAnimStandBy() {
		_anim.Play(ANIM_NAME_DIALOG_STANDBY);
	}

	void PlayAnimOut() {
		_anim.Play(ANIM_NAME_DIALOG_OUT);
	}

	void OnAnimOutEndCallBack() {
		Hide();
	}

	/// <summary>
	/// The close button behaves exactly like OK, so the OK callback runs on either dismissal.
	/// </summary>
	void OnBtnClick(Button btn) {
		if(btn == _btnOk) {
			Debug.Log("@@@btn ok");
			PlayAnimOut();
			InvokeOnBtnOkClickHandle();
		} else if(btn == _btnClose) {
			PlayAnimOut();
			InvokeOnBtnOkClickHandle();
		} else if(btn == _btnWathchAdDouble) {
			// Without an available video, the button is simply disabled. With one, the double
			// callback runs only inside the video's completion callback, and the button is
			// disabled afterwards so it cannot pay out twice.
			if(YunBuAdManager.Instance.HaveVideo("gift")){
				YunBuAdManager.Instance.PlayYunBuVideo(1, "success", (onFinish) => {
					InvokeOnBtnAdDoubleHandle();
					_btnWathchAdDouble.interactable = false;
				});
			} else {
				_btnWathchAdDouble.interactable = false;
			}
		}
		// The click sound plays for every button, including the ad path whether or not a video
		// exists.
		UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
	}

	void InvokeOnBtnOkClickHandle() {
		Debug.Log("@@@InvokeOnBtnOkClickHandle");
		if(_onBtnOkClickHandle != null) {
			_onBtnOkClickHandle();
		}
	}

	void InvokeOnBtnAdDoubleHandle() {
		if(_onBtnAdDoubleClickHandle != null) {
			_onBtnAdDoubleClickHandle();
			// Runs only when a double callback was supplied. The text is rebuilt from item 1001
			// and twice CompetitionWinMoney, so 150 shows as 300, whatever item was first
			// displayed.
			ItemContent itemContent = UtilsTools.FindItemContent(1001);
			string itemName = LanguageManager.Instance.GetValue(itemContent.NameId);
			_txtDes.text = LanguageManager.Instance.GetValueToFormat(1017002, new string[] { itemName, (PlayerDataManager.Instance.CompetitionWinMoney * 2).ToString() });
			
		}
	}
}
