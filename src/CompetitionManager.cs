/*
 * Runs one match as a chain of callbacks. StartCompetition fades in and calls BoxerAppearOnStage,
 * which starts a round. A round ends through the countdown, a knockout or a surrender, and then
 * the score board is shown; ReloadNextRound and BoxerAppearOnStage set up the following round.
 * _isStart marks a running round and _isBattle gates input and damage, while _isFinish, _isBlueWin
 * and _isKoFinish hold the result exposed through properties. Only General matches count down and
 * settle; Practice does neither.
 */
using UnityEngine;

/// <summary>
/// 比赛流程：开场、回合倒计时、加时、回合结束记分板、击倒、认输和结算
/// </summary>
public class CompetitionManager : MonoBehaviour
{
    private const int MAX_ROUND = 3;                    //回合数
    private const float ROUND_TIME = 60f;               //每回合时间（秒）
    private const float ADD_TIME = 30f;                 //加时（秒）
    private const float KNOCK_DOWN_TIME_SCALE = 0.3f;   //玩家被击倒时的慢动作

    private static CompetitionManager _instance;

    private CompetitionType _competionType;
    private bool _isStart;
    private bool _isFinish;
    private bool _isBlueWin;
    private bool _isKoFinish;
    private bool _isBattle;
    private bool _isFirstRunOut;
    /// <summary>
    /// OfferResurgence sets this and nothing here clears it, so a player gets at most one revive
    /// offer per manager instance.
    /// </summary>
    private bool _isResurgenced;
    private int _curRound;
    private float _curCountDown;

    private BoxerState _blueState;
    private BoxerState _redState;
    /// <summary>
    /// StartCompetition records these start positions, and every BoxerAppearOnStage puts the boxers
    /// back on them.
    /// </summary>
    private Vector3 _bluePos;
    private Vector3 _redPos;
    private KoSpotLight _koSpotLight;

    public static CompetitionManager Instance
    {
        get { return _instance; }
    }

    #region Properties
    public CompetitionType CompetionType
    {
        get { return _competionType; }
    }

    /// <summary>
    /// 回合进行中（开场动画播完到回合结束）
    /// </summary>
    public bool IsStart
    {
        get { return _isStart; }
    }

    public bool IsFinish
    {
        get { return _isFinish; }
    }

    public bool IsBlueWin
    {
        get { return _isBlueWin; }
    }

    public bool IsKoFinish
    {
        get { return _isKoFinish; }
    }

    /// <summary>
    /// 战斗逻辑是否开启（倒计时、输入、伤害判定）
    /// </summary>
    public bool IsBattle
    {
        get { return _isBattle; }
    }

    public int CurRound
    {
        get { return _curRound; }
    }

    public float CurCountDown
    {
        get { return _curCountDown; }
    }

    /// <summary>
    /// 是否已经用过第一次时间耗尽（加时面板只弹一次）
    /// </summary>
    public bool IsFirstRunOut
    {
        get { return _isFirstRunOut; }
        set { _isFirstRunOut = value; }
    }

    public BoxerState BlueState
    {
        get { return _blueState; }
    }
    #endregion

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        // Practice never counts down, and the timer freezes whenever the round has not started or
        // battle is switched off.
        if (_competionType != CompetitionType.General || !_isStart || !_isBattle)
        {
            return;
        }
        _curCountDown -= Time.deltaTime;
        if (_curCountDown > 0)
        {
            return;
        }
        // Clamping keeps the time at 0 instead of going negative. Until the run-out flag is set
        // through its setter, every expiry leads to the add-time dialog instead of CountDownOver.
        _curCountDown = 0;
        // 第一次时间耗尽先询问加时（面板显示时关闭战斗），之后直接结束回合
        if (!_isFirstRunOut)
        {
            BaseDialog<AddTimeDialog>.Instance.Show(true);
        }
        else
        {
            CountDownOver();
        }
    }

    /// <summary>
    /// 开始比赛：黑幕褪去后拳手登场
    /// </summary>
    public void StartCompetition(CompetitionType competitionType, BoxerState blueState, BoxerState redState, KoSpotLight koSpotLight)
    {
        _competionType = competitionType;
        // The states must be assigned before SwitchBattle, which reads components from both
        // boxers.
        _blueState = blueState;
        _redState = redState;
        _bluePos = blueState.transform.position;
        _redPos = redState.transform.position;
        _koSpotLight = koSpotLight;
        _curRound = 1;
        _curCountDown = ROUND_TIME;
        // Keeps input off until StartRound turns it back on.
        SwitchBattle(false);

        // Showing the black curtain first makes the fade start from a fully covered screen.
        BaseDialog<CurtainDialog>.Instance.ShowBlackCurtain();
        BaseDialog<CurtainDialog>.Instance.PlayHideCurtain(BoxerAppearOnStage);
    }

    #region 战斗开关
    public void SwitchBattle(bool b)
    {
        _isBattle = b;
        SwitchEasyTouch(b);
        if (!b)
        {
            // Clearing queued commands stops input given before the pause from firing when battle
            // resumes.
            _blueState.GetComponent<InputCommond>().ClearCommond();
            _redState.GetComponent<InputCommond>().ClearCommond();
        }
    }

    /// <summary>
    /// 开关双方的操作输入
    /// </summary>
    public void SwitchEasyTouch(bool b)
    {
        // Each boxer must carry these components; for red, Player2Control and EnemyAiControl are
        // switched together.
        _blueState.GetComponent<PlayerControl>().enabled = b;
        _redState.GetComponent<Player2Control>().enabled = b;
        _redState.GetComponent<EnemyAiControl>().enabled = b;
    }
    #endregion

    #region 计时
    public void ResetTimeCount()
    {
        _curCountDown = ROUND_TIME;
    }

    public void AddTimeCount()
    {
        // Adds 30 seconds to the remaining time; after a run-out this gives exactly 30 seconds,
        // because Update clamps the countdown to 0.
        _curCountDown += ADD_TIME;
    }

    /// <summary>
    /// 时间到，结束回合；最后一回合按得分决定胜负
    /// </summary>
    public void CountDownOver()
    {
        _isStart = false;
        SwitchBattle(false);
        // Before the last round only the round stops. In the last round the strict comparison
        // makes a tie, such as 40 to 40, a red win.
        if (_curRound >= MAX_ROUND)
        {
            _isFinish = true;
            _isKoFinish = false;
            _isBlueWin = ScoreCalculManager.Instance.GetTotalScoreData(_blueState.BoxerCode).Score
                > ScoreCalculManager.Instance.GetTotalScoreData(_redState.BoxerCode).Score;
        }
        BaseDialog<RoundDialog>.Instance.PlayTimeOut(ShowScoreBoard);
    }
    #endregion

    #region 击倒、认输
    /// <summary>
    /// 玩家在普通比赛中第一次被击倒时给一次复活机会：今天没看过复活视频则看视频复活，否则金币够则花金币复活
    /// </summary>
    /// <returns>是否弹出了复活面板</returns>
    public bool OfferResurgence()
    {
        if (_competionType != CompetitionType.General || _isResurgenced)
        {
            return false;
        }
        // The chance is spent before the options are checked, so a player who can neither watch
        // the video nor pay still loses it.
        _isResurgenced = true;
        if (!SaveDataManager.Instance.IsSameAlieveDayTime && PlayerDataManager.Instance.CheckVideohaveAlieve())
        {
            Time.timeScale = KNOCK_DOWN_TIME_SCALE;
            BaseDialog<ResurgenceDialog>.Instance.Show(true);
            // Returning true tells JudgeAttack to hold off the knockout.
            return true;
        }
        // The gold revive is offered only when the video revive was not.
        if (SaveDataManager.Instance.Money >= PlayerDataManager.Instance.ResurgenceForMoney)
        {
            Time.timeScale = KNOCK_DOWN_TIME_SCALE;
            BaseDialog<ResurgenceForMoneyDialog>.Instance.Show(true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 击倒结束比赛，被击倒方按最后一拳的类型倒地，灯光聚焦
    /// </summary>
    public void KOFinishCompetition(AnimationType attackType)
    {
        _isStart = false;
        _isFinish = true;
        _isKoFinish = true;
        // Blue wins exactly when red has no health left; any other knockout counts as a red win.
        _isBlueWin = _redState.CurHp <= 0;
        SwitchBattle(false);

        BoxerState loser = _isBlueWin ? _redState : _blueState;
        loser.GetComponent<BoxerAnimInFight>().PlayKnockOut(attackType);
        _koSpotLight.OpenFocusLight(loser.transform.position);
        BaseDialog<RoundDialog>.Instance.PlayKO(OnKOPlayEnd);
    }

    private void OnKOPlayEnd()
    {
        // A knockout in practice goes straight to the main menu without a score board.
        if (_competionType == CompetitionType.Practice)
        {
            SceneMoudle.SceneManager.Instance.LoadSceneByIndex(SceneIndex.MainMenu);
            return;
        }
        ShowScoreBoard();
    }

    /// <summary>
    /// 认输：判负并结算
    /// </summary>
    public void Surrender()
    {
        _isStart = false;
        _isFinish = true;
        _isKoFinish = false;
        _isBlueWin = false;
        SwitchBattle(false);
        // Surrender skips the score board and settles at once.
        SettleBoxerAndClubInfo();
    }
    #endregion

    #region 回合切换
    /// <summary>
    /// 回合（或比赛）结束后显示记分板
    /// </summary>
    private void ShowScoreBoard()
    {
        // The music tells a finished match apart from a break between rounds.
        BattleSounds.Instance.PlaySound(_isFinish ? BattleSounds.BattleSoundType.BGM_Settle : BattleSounds.BattleSoundType.BGM_RoundEnd);
        BaseDialog<ScoreBoardDialog>.Instance.PlayCameraInterlude();
        BaseDialog<ScoreBoardDialog>.Instance.PlayDialogShow();
    }

    public void ReloadNextRound()
    {
        // _isFirstRunOut is not touched here, so the add-time offer keeps whatever state it had in
        // earlier rounds.
        _curRound++;
        _curCountDown = ROUND_TIME;
        ScoreCalculManager.Instance.NewRound();
    }

    public void BoxerGoOffStage()
    {
        _blueState.gameObject.SetActive(false);
        _redState.gameObject.SetActive(false);
    }

    /// <summary>
    /// 拳手回到站位登场，显示战斗界面，普通比赛播放回合开始动画后开打
    /// </summary>
    public void BoxerAppearOnStage()
    {
        BaseDialog<ScoreBoardDialog>.Instance.Hide();
        // Each boxer is placed at its own start and turned toward the other boxer's start.
        SetBoxerOnStage(_blueState, _bluePos, _redPos);
        SetBoxerOnStage(_redState, _redPos, _bluePos);
        switch (_competionType)
        {
            case CompetitionType.General:
                BaseDialog<BattleDialog>.Instance.PlayDialogShowAnim();
                // General waits for the round animation before StartRound; Practice starts at
                // once.
                BaseDialog<RoundDialog>.Instance.PlayRoundAnim(StartRound);
                break;
            case CompetitionType.Practice:
                BaseDialog<BattleDialog>.Instance.PlayDialogShowPracticeIn();
                StartRound();
                break;
        }
    }

    private void SetBoxerOnStage(BoxerState state, Vector3 pos, Vector3 facePos)
    {
        state.gameObject.SetActive(true);
        state.transform.position = pos;
        state.transform.rotation = Quaternion.LookRotation(facePos - pos);
        state.GetComponent<BoxerAnimInFight>().PlayIdle();
    }

    private void StartRound()
    {
        _isStart = true;
        SwitchBattle(true);
    }
    #endregion

    /// <summary>
    /// 普通比赛结算：俱乐部积分和经验、拳手胜负，并记下赛后弹窗的条件；练习不结算
    /// </summary>
    public void SettleBoxerAndClubInfo()
    {
        if (_competionType != CompetitionType.General)
        {
            return;
        }
        // Settlement uses the stored result, so _isBlueWin must be final before this runs.
        SaveDataManager.Instance.CompetitionSettleClubInfo(_isBlueWin);
        // The flag is set right away, so the VIP offer is queued only after the first settled
        // General match.
        if (!PlayerPrefsTools.OpenedFirstCompetition)
        {
            PlayerDataManager.Instance.PaddingShowFirstCompetitionVip();
            PlayerPrefsTools.SetOpenedFirstCompetition(true);
        }
        BaseDialog<GuideDialog>.Instance.CompleteGuide();
        if (_isBlueWin)
        {
            PlayerDataManager.Instance.SetWinInterstitial();
            PlayerDataManager.Instance.EvaluationPopUp();
            PlayerDataManager.Instance.CheckVideoAdAwardBoubleState();
        }
    }
}
