/*
 * Shows a single localized message with a close button that hides it. AfterShow sets its hierarchy
 * and fills the text each time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyTipDiaLog :BaseDialog<BuyTipDiaLog>
{
 private Text _buyTipTxt;
 public MultiImageButton _ButtonClose;
	public override void Init() {
		base.Init();

		_buyTipTxt = PanelTran.Find("_buyTipTxt").GetComponent<Text>();

		_ButtonClose = PanelTran.Find("BtnClose").GetComponent<MultiImageButton>();

		_ButtonClose.onClick.AddListener (() => OnBtnClick (_ButtonClose));
	}
	public override void AfterShow()
	{
	 base.AfterShow();
		SetHierarchy (true, 0);
		_buyTipTxt.text = LanguageManager.Instance.GetValue (1014005);

	}
	public override void AfterHide()
	{
		base.AfterHide();
	}
	void OnBtnClick(Button btn) {
		if (btn == _ButtonClose) {
			UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
			Hide();
		}
	}

}
