/*
 * Runs the revive offer shown during a fight, which pauses the battle when shown and lets the
 * player either exit or watch a video to revive. Exit ends the fight as a knockout using the
 * current attacker's attack type and plays the KO effect. Revive first checks that a video is
 * available; when the video callback runs, the player's HP and the round timer are restored, the
 * battle resumes and the revive is counted in the save data. Both paths reset Time.timeScale to 1
 * before hiding the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResurgenceDialog : BaseDialog<ResurgenceDialog>
{

    private MultiImageButton _btnExit;

    /// <summary>
    /// Public, unlike the other buttons; AfterShow re-enables it on every show.
    /// </summary>
    public MultiImageButton _btnResurgence;

    private Text _txtBtnExit;

    private Text _txtBtnResurgence;

    private Text _txtDes;

    private Text _txtTitle;

    /// <summary>
    /// Effect id played at the attack position when the player exits.
    /// </summary>
    private const int KO_FX_ID = 1003;

    #region Public Methods
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        _btnExit = PanelTran.Find("Window/Content/_btnExit").GetComponent<MultiImageButton>();
        _btnResurgence = PanelTran.Find("Window/Content/_btnResurgence").GetComponent<MultiImageButton>();
        _txtBtnExit = PanelTran.Find("Window/Content/_btnExit/TxtBtn").GetComponent<Text>();
        _txtBtnResurgence = PanelTran.Find("Window/Content/_btnResurgence/TxtBtn").GetComponent<Text>();
        _txtDes = PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();
        _txtTitle = PanelTran.Find("Window/Content/TxtTitle").GetComponent<Text>();

        _btnExit.onClick.AddListener(() => { OnBtnClick(_btnExit); });
        _btnResurgence.onClick.AddListener(() => { OnBtnClick(_btnResurgence); });
    }

    /// <summary>
    /// 显示后执行
    /// </summary>
    public override void AfterShow()
    {
        base.AfterShow();

        _txtBtnExit.text = LanguageManager.Instance.GetValue(1017005);
        _txtBtnResurgence.text = LanguageManager.Instance.GetValue(1017006);
        _txtDes.text = LanguageManager.Instance.GetValue(1017007);
        _txtTitle.text = LanguageManager.Instance.GetValue(1017008);

        // Stops the battle while the window is up; ResurgencePlayer switches it back on.
        CompetitionManager.Instance.SwitchBattle(false);
        _btnResurgence.interactable = true;
    }

    public override void AfterHide()
    {
        base.AfterHide();
    }

    #region Private Methods
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnClick(Button btn)
    {
        if (btn == _btnExit)
        {
            // Restores normal time before the knockout finish runs.
            Time.timeScale = 1;
            BaseDialog<ResurgenceDialog>.Instance.Hide();
            // The knockout uses the current attacker's attack type, and the effect is placed at
            // the current attack position.
            CompetitionManager.Instance.KOFinishCompetition(DamageDeciderManager.Instance.CurrentAttackBoxer.CurAttackType);
            FxControlManager.Instance.PlayFx(KO_FX_ID, DamageDeciderManager.Instance.CurrentAttackPos);
        }
        else if (btn == _btnResurgence)
        {
            // Without an available video the button is disabled and no revive happens.
            if (AlneNorAdManager.Instance.HaveVideo(AlneNorSdk.PAGE_MAIN))
            {
                // Revives only inside the video callback, disabling the button first so it can't
                // fire twice.
                AlneNorAdManager.Instance.PlayVideo(1, AlneNorSdk.PAGE_MAIN, (int onFinish) =>
                 {
                     _btnResurgence.interactable = false;
                     ResurgencePlayer();
                 });
            }
            else
            {
                _btnResurgence.interactable = false;
            }
        }
        // Plays for any button click, including one that found no video.
        UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
    }

    private void ResurgencePlayer()
    {
        Time.timeScale = 1;
        BaseDialog<ResurgenceDialog>.Instance.Hide();
        // Revive restores HP, resets the round timer, then resumes the battle that AfterShow
        // paused.
        CompetitionManager.Instance.BlueState.UpPlayerHp();
        CompetitionManager.Instance.ResetTimeCount();
        CompetitionManager.Instance.SwitchBattle(true);
        // Records the revive in the save data: its count and its time.
        SaveDataManager.Instance.AddAlieveTime();
        SaveDataManager.Instance.RefreshAlieveRecordTime();
    }

    #endregion

    #endregion
}
