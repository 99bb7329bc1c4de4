/*
 * Handles the pause prompt for a competition. AfterShow pauses the battle with SwitchBattle(false)
 * and re-enables the continue button. The exit path resets the time scale, sets IsFirstRunOut,
 * hides the dialog and calls CountDownOver. The continue path compares saved money with
 * AddTimeForMoney: if the player can pay, AddTimeClick charges the price, adds time and resumes
 * the battle; otherwise RechargeDialog opens on top while the battle stays paused.
 */
using UnityEngine.UI;
using UnityEngine;

public class AddTimeDialog : BaseDialog<AddTimeDialog> {

    private MultiImageButton _btnExit;
    /// <summary>
    /// The continue button is found at the _btnResurgence path in Init.
    /// </summary>
    public MultiImageButton _btnGoOnGame;
    private Text _txtBtnExit;
    private Text _txtBtnGoOnGame;
    private Text _txtDes;

    public AddTimeDialog()
    {

    }

    public override void Init()
    {
        base.Init();

        _btnExit = PanelTran.Find("Window/Content/_btnExit").GetComponent<MultiImageButton>();
        _btnGoOnGame = PanelTran.Find("Window/Content/_btnResurgence").GetComponent<MultiImageButton>();
        _txtBtnExit = PanelTran.Find("Window/Content/_btnExit/TxtBtn").GetComponent<Text>();
        _txtBtnGoOnGame = PanelTran.Find("Window/Content/_btnResurgence/TxtBtn").GetComponent<Text>();
        _txtDes = PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();

        _btnExit.onClick.AddListener(delegate () {
            OnBtnClick(_btnExit);
        });
        _btnGoOnGame.onClick.AddListener(delegate () {
            OnBtnClick(_btnGoOnGame);
        });

    }

    public override void AfterShow()
    {
        base.AfterShow();

        _txtBtnExit.text = LanguageManager.Instance.GetValue(1025001);
        _txtBtnGoOnGame.text = LanguageManager.Instance.GetValue(1025002);
        _txtDes.text = LanguageManager.Instance.GetValue(1025003);

        //暂停比赛逻辑
        CompetitionManager.Instance.SwitchBattle(false);

        // Re-enabled on every show, so a state left from an earlier showing does not carry over.
        _btnGoOnGame.interactable = true;
    }

    public override void AfterHide()
    {
        base.AfterHide();
    }

    private void OnBtnClick(Button btn)
    {
        if (btn == _btnExit)
        {
            // Restores Unity's global time scale to normal speed before the countdown is ended.
            Time.timeScale = 1;
            CompetitionManager.Instance.IsFirstRunOut = true;
            BaseDialog<AddTimeDialog>.Instance.Hide();
            CompetitionManager.Instance.CountDownOver();

        }
        else if (btn == _btnGoOnGame)
        {
            Debug.Log("玩家所持金钱" + SaveDataManager.Instance.Money);
            //玩家拥有的钱够的话继续，不够打开商店界面
            if (SaveDataManager.Instance.Money >= PlayerDataManager.Instance.AddTimeForMoney)
            {
                AddTimeClick();
            }
            else
            {
                // This dialog stays shown underneath and the battle stays paused, so the player
                // can press continue again after recharging.
                BaseDialog<RechargeDialog>.Instance.Show();
                BaseDialog<RechargeDialog>.Instance.SetHierarchy(true);
            }
        }
        // The click sound plays after either button's branch, including when the recharge dialog
        // is opened.
        UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);

    }

    /// <summary>
    /// Order matters: the price is charged before time is added, and the battle resumes only after
    /// AddTimeCount.
    /// </summary>
    private void AddTimeClick()
    {

        Time.timeScale = 1;
        CompetitionManager.Instance.IsFirstRunOut = true;

        //继续游戏扣除加时花费
        PlayerDataManager.Instance.SetCompetitionCost(
            PlayerDataManager.Instance.AddTimeForMoney, 0);
        PlayerDataManager.Instance.CutCompetitionCost();

        BaseDialog<AddTimeDialog>.Instance.Hide();

        CompetitionManager.Instance.AddTimeCount();

        //恢复战斗
        CompetitionManager.Instance.SwitchBattle(true);
    }

}
