/*
 * Runs the dialog that asks the player whether to pay to keep fighting or give up. AfterShow fills
 * the four labels from LanguageManager, calls SwitchBattle(false) and re-enables the revive
 * button. Exit sets Time.timeScale back to 1, hides the dialog, ends the competition by KO using
 * the current attacker's attack type, and plays a KO effect at the attack position. Revive charges
 * ResurgenceForMoney in gold pieces, hides the dialog, restores blue HP, resets the round timer
 * and calls SwitchBattle(true). Both buttons play the click sound afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResurgenceForMoneyDialog:BaseDialog<ResurgenceForMoneyDialog>
{
    private MultiImageButton _btnExit;
    public MultiImageButton _btnResurgence;
    private Text _txtBtnExit;
    private Text _txtBtnResurgence;
    private Text _txtDes;
    private Text _txtTitle;
    private const int KO_FX_ID = 1003;
    public override void Init() {
        base.Init();
        _btnExit=PanelTran.Find(@"Window/Content/_btnExit").GetComponent<MultiImageButton>();
        _btnResurgence=PanelTran.Find("Window/Content/_btnResurgence").GetComponent<MultiImageButton>();


        _txtBtnExit=PanelTran.Find(@"Window/Content/_btnExit/TxtBtn").GetComponent<Text>();
        _txtBtnResurgence=PanelTran.Find("Window/Content/_btnResurgence/TxtBtn").GetComponent<Text>();
        _txtDes=PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();
        _txtTitle=PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();

        _btnExit.onClick.AddListener(()=>OnBtnClick(_btnExit));
        _btnResurgence.onClick.AddListener(()=>OnBtnClick(_btnResurgence));
    }

    public override void AfterShow() {
        base.AfterShow();

        _txtBtnExit.text = LanguageManager.Instance.GetValue(1024001);
        _txtBtnResurgence.text = LanguageManager.Instance.GetValue(1024002);
        _txtDes.text = LanguageManager.Instance.GetValue(1024003);
        _txtTitle.text = LanguageManager.Instance.GetValue(1024004);

        CompetitionManager.Instance.SwitchBattle(false);
        // Re-enabled on every show, because the button is public and may have been disabled
        // elsewhere since the last show.
        _btnResurgence.interactable = true;
    }

    public override void AfterHide() {
        base.AfterHide();
    }

    private void OnBtnClick(Button btn) {
        if (btn == _btnExit) {
            // Both ways out of the dialog set Time.timeScale to 1 before doing anything else.
            Time.timeScale = 1;
            Instance.Hide();
            CompetitionManager.Instance.KOFinishCompetition(DamageDeciderManager.Instance.CurrentAttackBoxer.CurAttackType);
            FxControlManager.Instance.PlayFx(KO_FX_ID, DamageDeciderManager.Instance.CurrentAttackPos);
        } else if(btn==_btnResurgence){
            ResurgencePlayer();
        }
        UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);

    }

    private void ResurgencePlayer() {
        Time.timeScale = 1;
        // The cost is set to ResurgenceForMoney in BoxerStatus.GOLD_PIECE just before
        // CutCompetitionCost runs, so that call sees this amount.
        PlayerDataManager.Instance.SetCompetitionCost(PlayerDataManager.Instance.ResurgenceForMoney,BoxerStatus.GOLD_PIECE);
        PlayerDataManager.Instance.CutCompetitionCost();
        Instance.Hide();
        // HP is restored and the timer reset before SwitchBattle(true), so the resumed battle
        // starts from these values.
        CompetitionManager.Instance.BlueState.UpPlayerHp();
        CompetitionManager.Instance.ResetTimeCount();
        CompetitionManager.Instance.SwitchBattle(true);
    }

}
