/*
 * Drives the options panel. Init finds each widget under PanelTran, sends every MultiImageButton
 * click to OnMulBtnClick and sends the close button to OnBtnClick. AfterShow fills the localized
 * labels and redraws the sound, music and language switches. Sound and music clicks flip the saved
 * switch in PlayerPrefsTools and then redraw the label from SoundManager's state. Language clicks
 * only flip the pending _temLanguageType and redraw the language button. Nothing is applied until
 * the panel is closed, when CheckToChangeLanguage compares the pending value with the live
 * language.
 */
using UnityEngine;
using UnityEngine.UI;
using SceneMoudle;

public class MainMenuOptionSubDialog : BaseSubDialog
{
	#region define
	/// <summary>
	/// The button captions are fixed strings, not localized lookups, so each language's button
	/// shows that language's own name whatever language is active.
	/// </summary>
	private const string LANGUGE_BTN_TXT_ENGLISH = "English";
	private const string LANGUGE_BTN_TXT_CHINESE = "简体中文";
	/// <summary>
	/// Resource paths passed to UITools.LoadSprite for the language button icon; each one pairs
	/// with the caption of the same language above.
	/// </summary>
	private const string PATH_LANGUAGE_ICON_ENGLISH = "UISprites/Icon_Language_English";
	private const string PATH_LANGUAGE_ICON_CHINESE = "UISprites/Icon_Language_Chinese";



	#endregion

	#region public virable


	#endregion

	#region private virable
	/// <summary>
	/// 标题文本
	/// </summary>
	private Text _txtTitle;
	/// <summary>
	/// 声音开关标题
	/// </summary>
	private Text _txtSoundTitle;
	/// <summary>
	/// 音乐开关标题
	/// </summary>
	private Text _txtMusicTitle;
	/// <summary>
	/// 语言标题
	/// </summary>
	private Text _txtLanguageTitle;

	/// <summary>
	/// 声音开关按钮文本
	/// </summary>
	private Text _txtBtnSound;
	/// <summary>
	/// 音乐开关按钮文本
	/// </summary>
	private Text _txtBtnMusic;
	/// <summary>
	/// 语言开关文本
	/// </summary>
	private Text _txtBtnLanguage;
	/// <summary>
	/// 语言开关图标
	/// </summary>
	private Image _imgLanguageIcon;
	/// <summary>
	/// 声音开关
	/// </summary>
	private MultiImageButton _btnSoundSwitch;
	/// <summary>
	/// 音乐开关
	/// </summary>
	private MultiImageButton _btnMusicSwitch;
	/// <summary>
	/// 语言开关
	/// </summary>
	private MultiImageButton _btnLanguageChange;
	/// <summary>
	/// 关闭按钮
	/// </summary>
	private Button _btnClose;
	/// <summary>
	/// 暂时使用的语言
	/// </summary>
	private LanguageType _temLanguageType;
	/// <summary>
	/// 兑换中心按钮
	/// </summary>
	private MultiImageButton _btnRedeem;
	/// <summary>
	/// 关于我们按钮
	/// </summary>
	private MultiImageButton _btnAboutUs;
	/// <summary>
	/// 按钮兑换文本
	/// </summary>
	private Text _txtBtnRedeem;
	/// <summary>
	/// 按钮关于按钮
	/// </summary>
	private Text _txtBtnAboutUs;

	#endregion


	#region public function
	public override void BindSubDialog(GameObject panelGo)
	{
		base.BindSubDialog(panelGo);

	}

	public override void Init()
	{
		base.Init();
		// Paths are relative to PanelTran and must match the prefab hierarchy; if a child is
		// missing, Find returns null and the GetComponent call throws.
		_txtTitle = PanelTran.Find("TxtTitle").GetComponent<Text>();
		_txtSoundTitle = PanelTran.Find("SoundSwitch/TxtName").GetComponent<Text>();
		_txtMusicTitle = PanelTran.Find("MusicSwitch/TxtName").GetComponent<Text>();
		_txtLanguageTitle = PanelTran.Find("LanguageSwitch/TxtName").GetComponent<Text>();

		_txtBtnSound = PanelTran.Find("SoundSwitch/BtnSwitch/TxtSwitch").GetComponent<Text>();
		_txtBtnMusic = PanelTran.Find("MusicSwitch/BtnSwitch/TxtSwitch").GetComponent<Text>();
		_txtBtnLanguage = PanelTran.Find("LanguageSwitch/BtnSwitch/TxtSwitch").GetComponent<Text>();

		_btnSoundSwitch = PanelTran.Find("SoundSwitch/BtnSwitch").GetComponent<MultiImageButton>();
		_btnMusicSwitch = PanelTran.Find("MusicSwitch/BtnSwitch").GetComponent<MultiImageButton>();
		_btnLanguageChange = PanelTran.Find("LanguageSwitch/BtnSwitch").GetComponent<MultiImageButton>();
		_imgLanguageIcon = PanelTran.Find("LanguageSwitch/BtnSwitch/ImgIcon").GetComponent<Image>();


		_btnClose = PanelTran.Find("BtnClose").GetComponent<Button>();
		_btnAboutUs = PanelTran.Find("AboutUs/BtnAboutUs").GetComponent<MultiImageButton>();
		_btnRedeem = PanelTran.Find("RedeemCenter/BtnRedeem").GetComponent<MultiImageButton>();
		_txtBtnRedeem = PanelTran.Find("RedeemCenter/BtnRedeem/TxtBtn").GetComponent<Text>();
		_txtBtnAboutUs = PanelTran.Find("AboutUs/BtnAboutUs/TxtBtn").GetComponent<Text>();

		// Each lambda passes its own button, so one handler can tell the senders apart by
		// reference.
		_btnSoundSwitch.onClick.AddListener(() => { OnMulBtnClick(_btnSoundSwitch); });
		_btnMusicSwitch.onClick.AddListener(() => { OnMulBtnClick(_btnMusicSwitch); });
		_btnLanguageChange.onClick.AddListener(() => { OnMulBtnClick(_btnLanguageChange); });
		_btnRedeem.onClick.AddListener(() => { OnMulBtnClick(_btnRedeem); });
		_btnAboutUs.onClick.AddListener(() => { OnMulBtnClick(_btnAboutUs); });
		_btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });


	}
	public override void AfterShow()
	{
		base.AfterShow();
		UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
		_txtTitle.text = LanguageManager.Instance.GetValue(1018001);
		_txtMusicTitle.text = LanguageManager.Instance.GetValue(1018002);
		_txtSoundTitle.text = LanguageManager.Instance.GetValue(1018003);
		_txtLanguageTitle.text = LanguageManager.Instance.GetValue(1018004);
		// The pending language is seeded from the live one on every show, so closing without
		// touching the language button leaves the language unchanged.
		_temLanguageType = LanguageManager.Instance.CurLanguageType;
		ShowSoundSwitch();
		ShowMusicSwitch();
		// This must come after the assignment above, because it draws from _temLanguageType.
		ShowCurLanguageSetting();
		CheckToShowAboutUs();
		_txtBtnRedeem.text = LanguageManager.Instance.GetValue(1018005);
		_txtBtnAboutUs.text = LanguageManager.Instance.GetValue(1018006);
	}
	public override void AfterHide()
	{
		base.AfterHide();
	}


	/// <summary>
	/// 根据语言绘制语言按钮
	/// </summary>
	private void ShowCurLanguageSetting()
	{
		// Only English and Chinese are drawn; any other value leaves the caption and icon as they
		// were.
		switch (_temLanguageType)
		{
			case LanguageType.English:
				_txtBtnLanguage.text = LANGUGE_BTN_TXT_ENGLISH;
				_imgLanguageIcon.sprite = UITools.LoadSprite(PATH_LANGUAGE_ICON_ENGLISH);
				break;
			case LanguageType.Chinese:
				_txtBtnLanguage.text = LANGUGE_BTN_TXT_CHINESE;
				_imgLanguageIcon.sprite = UITools.LoadSprite(PATH_LANGUAGE_ICON_CHINESE);
				break;
			default:
				break;
		}

	}


	/// <summary>
	/// 改变标记语言
	/// </summary>
	public void ChangeTemLanguage()
	{
		// Toggles between the two supported languages: Chinese becomes English and English becomes
		// Chinese. Any other value is left as it is and nothing is redrawn. The change stays local
		// to this panel until CheckToChangeLanguage runs.
		switch (_temLanguageType)
		{
			case LanguageType.Chinese:
				_temLanguageType = LanguageType.English;
				ShowCurLanguageSetting();
				break;
			case LanguageType.English:
				_temLanguageType = LanguageType.Chinese;
				ShowCurLanguageSetting();
				break;
			default:
				break;
		}
	}


	/// <summary>
	/// 绘制音乐开关
	/// </summary>
	private void ShowMusicSwitch()
	{
		// The label follows SoundManager.Instance.MusicIsOn, not the PlayerPrefsTools value that
		// SwitchMusic writes.
		if (SoundManager.Instance.MusicIsOn)
		{
			SetSwitchText(_txtBtnMusic, true);
		}
		else
		{
			SetSwitchText(_txtBtnMusic, false);
		}
	}

	private void ShowSoundSwitch()
	{
		if (SoundManager.Instance.SoundIsOn)
		{
			SetSwitchText(_txtBtnSound, true);
		}
		else
		{
			SetSwitchText(_txtBtnSound, false);
		}
	}

	/// <summary>
	/// 根据开关状态设置开关文本
	/// </summary>
	/// <param name="txt"></param>
	/// <param name="isOn"></param>
	private void SetSwitchText(Text txt, bool isOn)
	{
		if (isOn)
		{
			// Both switches share the same two localized captions, one for on and one for off.
			txt.text = LanguageManager.Instance.GetValue(1010006);
		}
		else
		{
			txt.text = LanguageManager.Instance.GetValue(1010007);
		}
	}

	/// <summary>
	/// 转换音乐开关状态
	/// </summary>
	private void SwitchMusic()
	{
		// Writes the inverse of the saved switch, then redraws the label.
		if (PlayerPrefsTools.MusicSwitchIsOn)
		{
			PlayerPrefsTools.SetMusicSwitch(false);
		}
		else
		{
			PlayerPrefsTools.SetMusicSwitch(true);
		}

		ShowMusicSwitch();
	}

	/// <summary>
	/// 转换声音开关状态
	/// </summary>
	private void SwitchSound()
	{
		// Same toggle as SwitchMusic, applied to the sound switch and its label.
		if (PlayerPrefsTools.SoundSwitchIsOn)
		{
			PlayerPrefsTools.SetSoundSwitch(false);
		}
		else
		{
			PlayerPrefsTools.SetSoundSwitch(true);
		}

		ShowSoundSwitch();
	}

	/// <summary>
	/// 判断是否需要转换语言
	/// </summary>
	public void CheckToChangeLanguage()
	{
		// Runs from the close handler after Hide. When the pending language equals the live one
		// nothing happens. Otherwise the language is switched first and scene index 2 is loaded
		// after it.
		if (_temLanguageType != LanguageManager.Instance.CurLanguageType)
		{
			LanguageManager.Instance.ChangeLanguageType(_temLanguageType);
			SceneMoudle.SceneManager.Instance.LoadSceneByIndex(2);
		}
	}


	/// <summary>
	/// 按钮点击
	/// </summary>
	/// <param name="btn"></param>
	private void OnMulBtnClick(MultiImageButton btn)
	{
		// Every matched branch plays the click sound before acting; a button not matched here is
		// ignored.
		if (btn == _btnSoundSwitch)
		{
			UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
			SwitchSound();
		}
		else if (btn == _btnMusicSwitch)
		{
			UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
			SwitchMusic();
		}
		else if (btn == _btnLanguageChange)
		{
			UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
			ChangeTemLanguage();
		}
		else if (btn == _btnAboutUs)
		{
			UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
			// About Us and Redeem open their own dialogs while this panel stays shown.
			BaseDialog<AboutUsDialog>.Instance.Show();
		}
		else if (btn == _btnRedeem)
		{
			UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
			BaseDialog<RedeemDialog>.Instance.Show();
		}
	}

	/// <summary>
	/// 按钮点击
	/// </summary>
	/// <param name="btn"></param>
	private void OnBtnClick(Button btn)
	{
		if (btn == _btnClose)
		{
			// Hide runs before the language check, so the panel is already hidden when a language
			// change starts the scene load.
			Hide();
			CheckToChangeLanguage();
		}
	}


	/// <summary>
	/// 检查服务器开关，控制关于我们按钮是否显示
	/// </summary>
	private void CheckToShowAboutUs()
	{
		// The About Us button's visibility is decided on each show from LorroFenAdManager's switch
		// for the key shown; the Redeem button is not affected.
		if (LorroFenAdManager.Instance.CanShowSwich("kefu"))
		{
			_btnAboutUs.gameObject.SetActive(true);
		}
		else
		{
			_btnAboutUs.gameObject.SetActive(false);
		}
	}

	#endregion


}
