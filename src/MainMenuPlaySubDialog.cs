/*
 * Drives the play panel, which offers a competition entry and a practice entry. AfterShow
 * refreshes the main-menu boxer and tab image and fills the localized labels. It also caches the
 * current competition cost from UtilsTools, shows its money and energy, and subscribes ShowVipInfo
 * to SaveDataManager's VIP event, which AfterHide removes again. A competition click checks the
 * cached cost against saved money and energy before recording the cost and opening MatchDialog. A
 * practice click picks a new enemy and loads scene index 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPlaySubDialog : BaseSubDialog
{
	#region define

	#endregion

	#region public virable


	#endregion

	#region private virable
	private Button _btnCompetition;
	private Button _btnPractice;
	private Text _txtCompetitionTitle;
	private Text _txtCompetitionDes;
	private Text _txtCompetitionCostMoney;
	private Text _txtCompetitionCostEnergy;
	private Text _txtParcticeTitle;
	private Text _txtParcticeDes;
	private Text _txtSuperStarClub;
	private GameObject _goSuperStarClub;

	private CompetitionCostContent _competitionCostContent;

	#endregion

	#region public function
	public override void Init()
	{
		base.Init();
		_btnCompetition = PanelTran.Find("BtnCompetition").GetComponent<Button>();
		_btnPractice = PanelTran.Find("BtnPractice").GetComponent<Button>();
		_txtCompetitionTitle = PanelTran.Find("BtnCompetition/TxtTtile").GetComponent<Text>();
		_txtCompetitionDes = PanelTran.Find("BtnCompetition/TxtDes").GetComponent<Text>();
		_txtParcticeTitle = PanelTran.Find("BtnPractice/TxtTtile").GetComponent<Text>();
		_txtParcticeDes = PanelTran.Find("BtnPractice/TxtDes").GetComponent<Text>();
		_txtCompetitionCostMoney = PanelTran.Find("BtnCompetition/TxtMoney").GetComponent<Text>();
		_txtCompetitionCostEnergy = PanelTran.Find("BtnCompetition/TxtEnergy").GetComponent<Text>();
		_goSuperStarClub = PanelTran.Find("BtnCompetition/SClub").gameObject;
		_txtSuperStarClub = PanelTran.Find("BtnCompetition/SClub/TxtSClub").GetComponent<Text>();

		_btnCompetition.onClick.AddListener(() => { OnBtnClick(_btnCompetition); });
		_btnPractice.onClick.AddListener(() => { OnBtnClick(_btnPractice); });
	}
	public override void AfterShow()
	{
		base.AfterShow();
		BoxerMainMenuManager.Instance.ResetToShowCurBoxerSkin();
		BaseDialog<MainMenuDialog>.Instance.ActiveSubDialogImg(MainMenuDialog.SubDialogType.Play);
		_txtCompetitionTitle.text = LanguageManager.Instance.GetValue(1001022);
		_txtCompetitionDes.text = LanguageManager.Instance.GetValue(1001023);
		_txtParcticeTitle.text = LanguageManager.Instance.GetValue(1001026);
		_txtParcticeDes.text = LanguageManager.Instance.GetValue(1001027);

		// The cost is read once per show and cached; later clicks use this value until the next
		// show.
		_competitionCostContent = UtilsTools.GetCurGeneralCompetitionCostCostContent();
		_txtCompetitionCostMoney.text = _competitionCostContent.CostMoney.ToString();
		_txtCompetitionCostEnergy.text = _competitionCostContent.CostEnergy.ToString();


		_txtSuperStarClub.text = LanguageManager.Instance.GetValue(1001037);
		ShowVipInfo();
		// Paired with the unsubscribe in AfterHide; without that pairing, each show would add
		// another handler.
		SaveDataManager.Instance.OnVipActivateEvent += ShowVipInfo;
	}

	public override void AfterHide()
	{
		base.AfterHide();
		SaveDataManager.Instance.OnVipActivateEvent -= ShowVipInfo;
	}

	public override void CanvasShowLogic()
	{
		// Only raycast blocking is toggled here; alpha and active state are left untouched.
		_canvasGroup.blocksRaycasts = true;
	}
	public override void CanvasHideLogic()
	{
		_canvasGroup.blocksRaycasts = false;
	}

	private void OnBtnClick(Button btn)
	{
		if (btn == _btnCompetition)
		{
			UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
			int tempCost, tempEnergyCost;
			// Both limits must hold. For example, a cost of 100 money and 2 energy against 150
			// money and 1 energy fails on energy and shows the not-enough tip.
			if (CheckCompetitionCostEnough(out tempCost, out tempEnergyCost))
			{
				Debug.Log(tempCost + "         " + tempEnergyCost);
				UISounds.Instance.PlaySound(UISounds.UISoundType.UseEnergy);
				// The out values are the cached cost; the win reward is then calculated from the
				// same money cost.
				PlayerDataManager.Instance.SetCompetitionCost(tempCost, tempEnergyCost);
				//计算本场比赛胜利奖励
				PlayerDataManager.Instance.CalculWinMoney(tempCost);
				BaseDialog<MatchDialog>.Instance.Show();
				// The match dialog is shown first and its hierarchy is set after it.
				BaseDialog<MatchDialog>.Instance.SetHierarchy(true);
			}
			else
			{
				BaseDialog<TipsDialog>.Instance.ShowCompetitionCostNoEnoughTips();
			}
		}
		else if (btn == _btnPractice)
		{
			UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
			// A new enemy is generated before the scene load.
			SaveDataManager.Instance.RandomNewEnemy(false);
			SceneMoudle.SceneManager.Instance.LoadSceneByIndex(4);
		}

	}



	private bool CheckCompetitionCostEnough(out int moneyCost, out int energyCost)
	{
		Debug.Log(_competitionCostContent.CostMoney);
		moneyCost = _competitionCostContent.CostMoney;
		energyCost = _competitionCostContent.CostEnergy;
		// The comparisons are inclusive, so holding exactly the cost is enough.
		if (SaveDataManager.Instance.Money >= _competitionCostContent.CostMoney
		&& SaveDataManager.Instance.Energy >= _competitionCostContent.CostEnergy)
		{
			return true;
		}
		return false;
	}


	private bool CheckEnergyCostEnough(out int energyCost)
	{
		energyCost = _competitionCostContent.CostEnergy;
		if (SaveDataManager.Instance.Energy >= _competitionCostContent.CostEnergy)
		{
			return true;
		}
		return false;
	}

	private void ShowVipInfo()
	{
		// Shows the club badge only for VIP players. This runs on show and again whenever the VIP
		// event fires while the handler is subscribed.
		if (SaveDataManager.Instance.IsVip)
		{
			_goSuperStarClub.SetActive(true);
		}
		else
		{
			_goSuperStarClub.SetActive(false);
		}
	}


	#endregion


}
