/*
 * Drives the club-creation step of the welcome flow, where the player types a club name and picks
 * a flag logo and a flag colour. AfterShow fills the localized labels and builds one item per
 * club-creation config entry. Each entry goes into the flag row or the colour row by MemberType,
 * and the first of each row is preselected. RecycleCom returns the items. Selections update the
 * preview images, remember the chosen paths and raise the matching event with the config id. While
 * the panel is shown, Update is hooked into UITimerManager to handle the caret and placeholder on
 * focus, and the create button hands the name and paths to WelcomeDialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class WelcomeCreateClubSubDialog : BaseSubDialog
{
	#region define
	public delegate void OnChangeSelectColorHandle(int iconId);
	public event OnChangeSelectColorHandle OnChangeSelectColorEvent;

	public delegate void OnChangeSelectFlagHandle(int iconId);
	public event OnChangeSelectFlagHandle OnChangeSelectFlagEvent;


	/// <summary>
	/// Local Y value given to the caret when it is first found.
	/// </summary>
	private const float INPUTFIELD_CARET_OFFSET = 9f;
	/// <summary>
	/// Applied to the InputField in Init, which limits the name to 16 characters.
	/// </summary>
	private const int INPUTFIELD_CHARACTER_LIMIT = 16;
	/// <summary>
	/// Animation clip played on the name input when create is pressed with an empty name.
	/// </summary>
	private const string ANIM_NAME_INPUT_FILED_INCONFORMITY = "CreateClubInputFieldInconformity";
	#endregion



	#region private var

	private MultiImageButton _btnCreate;
	private Text _txtBtnCreate;
	private Transform _colorItemRoot;
	private Transform _flagItemRoot;
	private Image _imgColorIcon;
	private Image _imgFlagIcon;
	private InputField _inputFieldClubName;
	private Text _txtInputFieldTips;
	private RectTransform _rectTranInputCaret;
	private Text _txtClubNamTitle;
	private Text _txtColorTitle;
	private Text _txtFlagTitle;
	private Text _txtTitle;
	private Animation _anim;


	private List<ClubCreateColorItem> _colorItems = new List<ClubCreateColorItem>();
	private List<ClubCreateFlagItem> _flagItems = new List<ClubCreateFlagItem>();
	/// <summary>
	/// Paths of the current selections, passed to WelcomeDialog on create; they hold the last
	/// selection, whether it came from a click or from the defaults set in AfterShow.
	/// </summary>
	private string _tempFlagIconPath;
	private string _tempColorIconPath;
	#endregion




	#region Mono

	public override void BindSubDialog(GameObject panelGo)
	{
		base.BindSubDialog(panelGo);
	}




	#endregion

	#region public function


	public override void Init()
	{
		base.Init();
		_txtTitle = PanelTran.Find("Content/TxtTitle").GetComponent<Text>();
		_inputFieldClubName = PanelTran.Find("Content/ClubNameInput/InputField").GetComponent<InputField>();
		_txtInputFieldTips = PanelTran.Find("Content/ClubNameInput/InputField/Placeholder").GetComponent<Text>();
		_txtClubNamTitle = PanelTran.Find("Content/ClubNameInput/TxtClubName").GetComponent<Text>();
		_txtFlagTitle = PanelTran.Find("Content/FlagLogoSelect/TxtFlagLogoSelect").GetComponent<Text>();
		_txtColorTitle = PanelTran.Find("Content/FlagColourSelect/TxtFlagColourSelect").GetComponent<Text>();
		_imgFlagIcon = PanelTran.Find("Content/FlagPreview/Flag").GetComponent<Image>();
		_imgColorIcon = PanelTran.Find("Content/FlagPreview").GetComponent<Image>();
		_btnCreate = PanelTran.Find("Content/BtnNext").GetComponent<MultiImageButton>();
		_txtBtnCreate = PanelTran.Find("Content/BtnNext/TxtBtn").GetComponent<Text>();
		_flagItemRoot = PanelTran.Find("Content/FlagLogoSelect/FlagContent");
		_colorItemRoot = PanelTran.Find("Content/FlagColourSelect/ColorContent");
		_anim = PanelTran.Find("Content/ClubNameInput").GetComponent<Animation>();
		_btnCreate.onClick.AddListener(() => { OnMultBtnClick(_btnCreate); });
		_inputFieldClubName.characterLimit = INPUTFIELD_CHARACTER_LIMIT;
	}

	public override void CanvasShowLogic()
	{

	}
	public override void CanvasHideLogic()
	{
		// Hiding turns off raycast blocking through SetVisble; CanvasShowLogic does nothing.
		SetVisble(false);
	}

	public override void AfterShow()
	{
		base.AfterShow();
		UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
		// Removed in AfterHide; without that pairing, Update would keep running after the panel is
		// hidden.
		UITimerManager.Instance.UpdateDelegateEvent += Update;
		_txtTitle.text = LanguageManager.Instance.GetValue(1006004);
		_txtClubNamTitle.text = LanguageManager.Instance.GetValue(1006005);
		_txtFlagTitle.text = LanguageManager.Instance.GetValue(1006006);
		_txtColorTitle.text = LanguageManager.Instance.GetValue(1006007);
		_txtBtnCreate.text = LanguageManager.Instance.GetValue(1006009);
		_txtInputFieldTips.text = LanguageManager.Instance.GetValue(1006008);
		List<ClubCreateConfigContent> tempList = new List<ClubCreateConfigContent>();
		tempList = ContentManager.Instance.DataToList<ClubCreateConfigContent>(ContentManager.Instance.DicClubCreateConfigContents);
		for (int i = 0; i < tempList.Count; i++)
		{
			// Entries of any other MemberType are skipped.
			switch (tempList[i].MemberType)
			{
				case ClubCreateConfigMemberType.FlagIconPath:
					ClubCreateFlagItem tempFlagItem = new ClubCreateFlagItem(UIComType.ClubCreateFlagItem, _flagItemRoot);
					tempFlagItem.SetCom(tempList[i], this);
					tempFlagItem.SetVisble(true);
					_flagItems.Add(tempFlagItem);
					break;
				case ClubCreateConfigMemberType.ColorIconPath:
					ClubCreateColorItem tempColorItem = new ClubCreateColorItem(UIComType.ClubCreateColorItem, _colorItemRoot);
					tempColorItem.SetCom(tempList[i], this);
					tempColorItem.SetVisble(true);
					_colorItems.Add(tempColorItem);
					break;
				default:
					break;
			}
		}
		// The first entry of each row is preselected so the paths are set even if the player picks
		// nothing; an empty row leaves its path unset.
		if (_flagItems.Count > 0)
		{
			SelectFlagIcon(_flagItems[0].Content);
		}

		if (_colorItems.Count > 0)
		{
			SelectColorIcon(_colorItems[0].Content);
		}

		

	}

	/// <summary>
	/// 输入框获得焦点时添加Caret的效果
	/// </summary>
	public override void Update()
	{
		base.Update();
		// Runs every frame while the panel is shown. The caret object is looked up only after
		// focus is gained and is then cached, so its offset is applied once. The placeholder is
		// hidden while the field has focus and is not re-enabled here.
		if (_inputFieldClubName.isFocused)
		{
			if (_rectTranInputCaret == null)
			{
				_rectTranInputCaret = PanelTran.Find("Content/ClubNameInput/InputField/InputField Input Caret").GetComponent<RectTransform>();
				SetCaretPosition();
			}
			if (_inputFieldClubName.placeholder.enabled)
			{
				_inputFieldClubName.placeholder.enabled = false;
			}
		}
	}

	public override void AfterHide()
	{
		base.AfterHide();
		UITimerManager.Instance.UpdateDelegateEvent -= Update;
	}

	public override void RecycleCom()
	{
		base.RecycleCom();

		for (int i = 0; i < _flagItems.Count; i++)
		{
			_flagItems[i].Recycle();
		}
		_flagItems.Clear();

		for (int i = 0; i < _colorItems.Count; i++)
		{
			_colorItems[i].Recycle();
		}
		_colorItems.Clear();


	}

	public void SetVisble(bool b)
	{
		_canvasGroup.blocksRaycasts = b;
	}



	public void SelectColorIcon(ClubCreateConfigContent content)
	{
		// The path and the sprite come from the same content; the event carries the config Id, not
		// the path.
		_tempColorIconPath = content.ColorPath;
		_imgColorIcon.sprite = UITools.LoadSprite(content.ColorPath);
		if (OnChangeSelectColorEvent != null)
		{
			OnChangeSelectColorEvent.Invoke(content.Id);
		}
	}
	public void SelectFlagIcon(ClubCreateConfigContent content)
	{
		// Mirrors SelectColorIcon for the flag logo and its preview image.
		_tempFlagIconPath = content.FlagPath;
		_imgFlagIcon.sprite = UITools.LoadSprite(content.FlagPath);
		if (OnChangeSelectFlagEvent != null)
		{
			OnChangeSelectFlagEvent.Invoke(content.Id);
		}
	}

	private void OnMultBtnClick(MultiImageButton btn)
	{
		if (btn == _btnCreate)
		{
			// An empty name only plays the rejection clip; no sound plays and nothing is sent.
			if (_inputFieldClubName.text.Length <= 0)
			{
				_anim.Play(ANIM_NAME_INPUT_FILED_INCONFORMITY);
			}
			else
			{
				UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
				// The name and both paths are handed over before HideCreateClub, so WelcomeDialog
				// already holds them when the step closes.
				BaseDialog<WelcomeDialog>.Instance.SetClubName(_inputFieldClubName.text);
				BaseDialog<WelcomeDialog>.Instance.SetClubFlagIconPath(_tempFlagIconPath);
				BaseDialog<WelcomeDialog>.Instance.SetClubColorIconPath(_tempColorIconPath);
				BaseDialog<WelcomeDialog>.Instance.HideCreateClub();
			}
		}
	}

	private void SetCaretPosition()
	{
		// Only Y carries the offset; X and Z are set to 0.
		_rectTranInputCaret.localPosition = new Vector3(0, INPUTFIELD_CARET_OFFSET, 0);
	}
	#endregion

}
