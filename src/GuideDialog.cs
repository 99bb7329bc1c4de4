/*
 * Runs the tutorial match. The start button computes the win reward, begins loading the gameplay
 * scene without a loading screen and hooks Update onto the UI timer. Update polls the loader on
 * each tick; once loading is complete, it unhooks itself, picks the enemy and swaps the main menu
 * for the ready dialog. CompleteGuide stores the finished flag in PlayerPrefs, and AfterHide also
 * unhooks Update so a hidden dialog stops polling.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导：带新俱乐部打第一场比赛（引导用的敌人，免报名费）。
/// 比赛结算时由CompetitionManager调用CompleteGuide，之后不再触发引导。
/// </summary>
public class GuideDialog : BaseDialog<GuideDialog>
{
    private Text _txtDes;
    private MultiImageButton _btnStart;
    private Text _txtBtnStart;
    private SceneLoader _loaderGameplay;

    public override void Init()
    {
        base.Init();
        _txtDes = PanelTran.Find("Window/Content/TxtDes").GetComponent<Text>();
        _btnStart = PanelTran.Find("Window/Content/BtnStart").GetComponent<MultiImageButton>();
        _txtBtnStart = PanelTran.Find("Window/Content/BtnStart/TxtBtn").GetComponent<Text>();
        _btnStart.onClick.AddListener(() => { OnBtnClick(_btnStart); });
    }

    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        _txtDes.text = LanguageManager.Instance.GetValue(1015001);
        _txtBtnStart.text = LanguageManager.Instance.GetValue(1015002);
        // Re-enabled on every show because a click disables it.
        _btnStart.interactable = true;
    }

    public override void AfterHide()
    {
        base.AfterHide();
        UITimerManager.Instance.UpdateDelegateEvent -= Update;
    }

    /// <summary>
    /// 显示引导，引导玩家开始第一场比赛
    /// </summary>
    public void StartGuideStartCompetition()
    {
        Show(true);
    }

    /// <summary>
    /// 引导比赛结束，记录完成引导
    /// </summary>
    public void CompleteGuide()
    {
        PlayerPrefsTools.SetIsCompleteGuide(true);
    }

    /// <summary>
    /// 等比赛场景加载完，与MatchDialog相同的顺序进入准备界面，但敌人为引导敌人且不扣费用
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (!_loaderGameplay.IsLoadComplete)
        {
            return;
        }
        // Unhooked first so this hand-off runs only once.
        UITimerManager.Instance.UpdateDelegateEvent -= Update;
        SaveDataManager.Instance.RandomNewEnemy(true);
        BaseDialog<ReadyDialog>.Instance.BindLoader(_loaderGameplay);
        BaseDialog<MainMenuDialog>.Instance.ShowCameraReady();
        BaseDialog<MainMenuDialog>.Instance.Hide();
        Hide();
        BaseDialog<ReadyDialog>.Instance.Show();
    }

    private void OnBtnClick(Button btn)
    {
        if (btn == _btnStart)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            // 只能点一次，加载期间不再响应
            _btnStart.interactable = false;
            // 胜利奖励按当前普通比赛的报名费计算，但引导比赛不收报名费
            PlayerDataManager.Instance.CalculWinMoney(UtilsTools.GetCurGeneralCompetitionCostCostContent().CostMoney);
            // No loading screen is shown; the returned loader is kept so Update can poll it.
            _loaderGameplay = SceneMoudle.SceneManager.Instance.LoadSceneWithOutLoadingScene(SceneIndex.Gameplay);
            // Hooked after the load starts, so Update checks IsLoadComplete on every UI timer tick
            // from then on.
            UITimerManager.Instance.UpdateDelegateEvent += Update;
        }
    }
}
