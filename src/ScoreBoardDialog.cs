/*
 * Runs the score board shown between rounds and at the end of a match. AfterShow hooks Update into
 * UITimerManager. While the match continues, Update swaps between round and total statistics every
 * few seconds through the statistics-switch animation. After the final round, Update does one
 * switch, plays the result animation, then settles club info and animates the club score, level
 * and experience bar. The click button either hides the board, reloading the next round and
 * resuming battle, or leaves the match. BindBoxerState must run before showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoardDialog : BaseDialog<ScoreBoardDialog>
{
    public delegate void OnAnimEventHandle();

    private const string ANIM_NAME_DIALOG_IN = "UI_Settlement_In";
    private const string ANIM_NAME_DIALOG_OUT = "UI_Settlement_Out";
    private const string ANIM_NAME_STATIS_SWITCH = "UI_Settlement_StatisSwitch";
    private const string ANIM_NAME_DIALOG_RESULT = "UI_Settlement_Result";
    private const string ANIM_NAME_CLICK_TO_NEXT = "ReadyClickToNext";
    private const string ANIM_NAME_KO_EFFECT = "UI_SettlementKOEffectIn";
    /// <summary>
    /// Seconds between automatic round/total switches while the match continues;
    /// RoundFinishUpdateLogic resets the timer after each switch.
    /// </summary>
    private const float CHANGE_STATIS_TIME = 5f;
    /// <summary>
    /// Seconds to wait after a finished match before the single switch that leads into the result
    /// animation.
    /// </summary>
    private const float CHANGE_STATIS_RESULT_TIME = 3f;
    /// <summary>
    /// Divisor that turns elapsed seconds into the lerp factor for club score and experience, so
    /// the factor reaches 1 after one second.
    /// </summary>
    private const float LERP_CLUB_INFO_TIME = 1f;
    enum StatisType
    {
        Round,
        Total
    }

    private OnAnimEventHandle _onSwitchStatisEndHandle;
    private CameraScoreBoard _cameraScoreBoard;
    private Button _btnClickToNext;
    private Animation _animDialog;
    private Animation _animClickToNext;
    private ScoreBoardInfo _blueScoreBoardInfo;
    private ScoreBoardInfo _redScoreBoardInfo;
    private Text _txtClickToNext;
    private CanvasGroup _txtClickToNextCanvasGroup;
    private Text _txtCenterRound;
    private Text _txtCenterWin;
    private GameObject _goPlayerWin;
    private GameObject _goPlayerLose;
    private bool _isChangedStatis = false;
    /// <summary>
    /// Set false once the end interstitial has been requested. Nothing in this class sets it back
    /// to true, so the request is made at most once per dialog instance.
    /// </summary>
    private bool IsEndShowInterstiitial = true;
    enum Stage
    {
        One, Two, Three
    };
    /// <summary>
    /// Progress of the finished-match sequence: One waits to switch statistics, and Two waits while
    /// the result animation plays. AfterShow resets it to One.
    /// </summary>
    private Stage _finishCompetitionUpdateLogicStage = Stage.One;

    // 俱乐部信息
    private Animation _animKOEffect;
    private Transform _goKoRoot;
    private Transform _blueKOPos;
    private Transform _redKOPos;
    private Text _txtRank;
    private Text _txtScore;
    private Text _txtClubLv;
    private Image _imgClubFlag;
    private Image _imgClubColor;
    private Image _imgClubExp;
    /// <summary>
    /// Count-up state for club info: the values currently displayed, and per-bar timers that feed
    /// the lerp factor in Update.
    /// </summary>
    private bool _isLerpClubInfo = false;
    private int _curLerpClubLv;
    private int _curLerpClubScore;
    private float _lerpClubScoreTime = 0f;
    private float _lerpClubExpTime = 0f;

    private string _blueName;
    private string _redName;
    private string _bluePathFlag;
    private string _redPathFlag;
    private BoxerState _blueState;
    private BoxerState _redState;
    private StatisType _statisType;
    private float _switchStatisTime = 0f;

    public override void Init() {
        base.Init();

        //Animation
        _animDialog = PanelTran.GetComponent<Animation>();
        _animClickToNext = PanelTran.Find("Txt_ClickToNext").GetComponent<Animation>();
        //Button
        _btnClickToNext = PanelTran.Find("Btn_ClickIn").GetComponent<Button>();
        //ScoreBoardInfo
        _blueScoreBoardInfo = new ScoreBoardInfo(PanelTran.Find("PlayerInfo"));
        _redScoreBoardInfo = new ScoreBoardInfo(PanelTran.Find("EnemyInfo"));
        //Text
        _txtClickToNextCanvasGroup = PanelTran.Find("Txt_ClickToNext").GetComponent<CanvasGroup>();
        _txtClickToNext = PanelTran.Find("Txt_ClickToNext").GetComponent<Text>();
        _txtCenterRound = PanelTran.Find("Center/Txt_Round").GetComponent<Text>();
        _txtCenterWin = PanelTran.Find("Center/Txt_Result").GetComponent<Text>();

        _txtRank = PanelTran.Find("ClubInfo/Content/TxtRank").GetComponent<Text>();
        _txtScore = PanelTran.Find("ClubInfo/Content/TxtRank/Rank").GetComponent<Text>();
        _txtClubLv = PanelTran.Find("ClubInfo/Content/LevelBar/Level/TxtLevel").GetComponent<Text>();
        _imgClubFlag = PanelTran.Find("ClubInfo/Content/IconClubFlag/ClubLogo").GetComponent<Image>();
        _imgClubColor = PanelTran.Find("ClubInfo/Content/IconClubFlag").GetComponent<Image>();
        _imgClubExp = PanelTran.Find("ClubInfo/Content/LevelBar/Bar").GetComponent<Image>();
        //GameObject
        _goPlayerWin = PanelTran.Find("Center/Img_Circle/ImgPlayerWin").gameObject;
        _goPlayerLose = PanelTran.Find("Center/Img_Circle/ImgPlayerFail").gameObject;

        //KO效果
        _animKOEffect = PanelTran.Find("KOGo").GetComponent<Animation>();
        _goKoRoot = PanelTran.Find("KOGo");
        _blueKOPos = PanelTran.Find("BlueKOPos");
        _redKOPos = PanelTran.Find("RedKOpOS");
        //add animation event
        {//dialog
            // All events are on the dialog's own Animation. The in-clip end enables the button.
            // The switch midpoint swaps the data and its end runs the stored callback. The
            // out-clip reloads the next round at 0.285 and resumes battle at its end. The result
            // clip reveals the winner at 0.333 and starts the KO effect and settlement at its end.
            AnimationEventLoader loader = AnimationEventLoader.BuildBind(_animDialog);
            loader.AddAnimationEvent(_animDialog.GetClip(ANIM_NAME_DIALOG_IN), 1, OnAnimDialogInEnd);
            loader.AddAnimationEvent(_animDialog.GetClip(ANIM_NAME_STATIS_SWITCH), 0.5f, OnAnimSwitStatisMid);
            loader.AddAnimationEvent(_animDialog.GetClip(ANIM_NAME_STATIS_SWITCH), 1, OnAnimSwitchStatisEnd);
            loader.AddAnimationEvent(_animDialog.GetClip(ANIM_NAME_DIALOG_OUT), 0.285f, OnAnimDialogOutChangeRound);
            loader.AddAnimationEvent(_animDialog.GetClip(ANIM_NAME_DIALOG_OUT), 1, OnAnimDialogOutEnd);
            loader.AddAnimationEvent(_animDialog.GetClip(ANIM_NAME_DIALOG_RESULT), 0.333f, OnAnimCompetitionResultMid);
            loader.AddAnimationEvent(_animDialog.GetClip(ANIM_NAME_DIALOG_RESULT), 1, OnAnimCopetitionResultEnd);
        }
        _btnClickToNext.onClick.AddListener(() => OnBtnClick(_btnClickToNext));
    }

    public override void AfterShow() {
        base.AfterShow();
        // The banner shown here is hidden again in AfterHide.
        YunBuAdManager.Instance.ShowBanner((int)YunBuAdManager.BannerPos.BOTTOM_CENTER, "oversea");

        _txtRank.text = LanguageManager.Instance.GetValue(1009014);

        HideKOEffect();
        _txtClickToNext.text = LanguageManager.Instance.GetValue(1008011);
        // Shows the saved club values as they are before settlement; the later count-up starts
        // from these.
        SetClubInfo();
        // Resets _statisType to Round, so every show starts on the round statistics and the switch
        // animation plays forward first.
        ShowRoundStatis();
        ShowCenterRound();
        ReSetChangeStatisTime();
        _isChangedStatis = false;
        _finishCompetitionUpdateLogicStage = Stage.One;
        _isLerpClubInfo = false; 
        // Update runs only while subscribed here; PlayDialogHide and AfterHide remove it.
        UITimerManager.Instance.UpdateDelegateEvent += Update;
    }

    public override void AfterHide() {
        base.AfterHide();
        UITimerManager.Instance.UpdateDelegateEvent -= Update;
        YunBuAdManager.Instance.HideBanner();
    }

    public override void Update() {
        base.Update();
        if (!CompetitionManager.Instance.IsFinish) {
            RoundFinishUpdateLogic();
        } else {
            CompetitionFinishUpdateLogic();
        }

        if (_isLerpClubInfo) {
            _lerpClubScoreTime += Time.deltaTime;
            _lerpClubExpTime += Time.deltaTime;
            if (_curLerpClubScore != SaveDataManager.Instance.CurClubScore) {
                // The lerp starts from the displayed value with a factor that grows each frame, so
                // the count speeds up, and the int cast truncates. Example: shown 100, target 160,
                // factor 0.25 gives 115. Once the factor reaches 1 after one second, Lerp returns
                // the target exactly.
                _curLerpClubScore = (int) Mathf.Lerp(_curLerpClubScore, SaveDataManager.Instance.CurClubScore, _lerpClubScoreTime/ LERP_CLUB_INFO_TIME);
                _txtScore.text = _curLerpClubScore.ToString();
            }
            if (_curLerpClubLv != SaveDataManager.Instance.CurClubLv) {//等级不同时，经验进度条涨到最满，然后经验反0再涨到服务器的经验值
                _imgClubExp.fillAmount = Mathf.Lerp(_imgClubExp.fillAmount, 1, _lerpClubExpTime / LERP_CLUB_INFO_TIME);
                // With a factor below 1, Lerp toward 1 approaches full without reliably reaching
                // it. The level therefore goes up once _lerpClubExpTime reaches one second, so
                // each level gained takes about a second.
                if (_imgClubExp.fillAmount >= 1) {//经验满等级上升
                    _curLerpClubLv++;
                    UISounds.Instance.PlaySound(UISounds.UISoundType.UpLevel);
                    _txtClubLv.text = _curLerpClubLv.ToString();
                    _imgClubExp.fillAmount = 0;
                    _lerpClubExpTime = 0;
                }
            } else {//等级不变时，经验进度条仅进行移动
                // The float cast avoids integer division. Example: 30 of 120 experience gives
                // 0.25, where integer division would give 0. A zero CurUpClubExp gives an infinite
                // or NaN ratio.
                float distExp = (float) SaveDataManager.Instance.CurClubExp/SaveDataManager.Instance.CurUpClubExp;
                if (_imgClubExp.fillAmount!=distExp) {
                    _imgClubExp.fillAmount = Mathf.Lerp(_imgClubExp.fillAmount, distExp, _lerpClubExpTime / LERP_CLUB_INFO_TIME);
                }
            }
        }
    }

    private void RoundFinishUpdateLogic() {
        // Accumulates frame time. Crossing the threshold triggers one switch and resets the timer,
        // so round and total statistics alternate every CHANGE_STATIS_TIME seconds.
        _switchStatisTime += Time.deltaTime;
        
        if (_switchStatisTime > CHANGE_STATIS_TIME) {
            PlayAnimSwitchStatis();
            ReSetChangeStatisTime();
        }
    }

    private void CompetitionFinishUpdateLogic() {
        // The interstitial is requested on the first frame after the finished match has switched
        // to total statistics.
        if (_statisType== StatisType.Total) {
            if (IsEndShowInterstiitial) {
                YunBuAdManager.Instance.ShowInterstitial("end", false);
                IsEndShowInterstiitial = false;
            }
        }

        switch (_finishCompetitionUpdateLogicStage) {
        case Stage.One://等待滚动统计数据
            _switchStatisTime += Time.deltaTime;
            if (_switchStatisTime > CHANGE_STATIS_RESULT_TIME) {
                // PlayCompetitionResult is passed as the switch-end callback, so the result
                // animation starts only after the switch clip finishes. Moving to Stage.Two stops
                // any further switches.
                PlayAnimSwitchStatis(PlayCompetitionResult);
                ReSetChangeStatisTime();
                _finishCompetitionUpdateLogicStage = Stage.Two;
            }
            break;
        case Stage.Two://等待赢方动画播放完毕
            break;
        default:
            break;
        }
    }

    public void BindScoreBoardCamera(CameraScoreBoard cameraScoreBoard) {
        _cameraScoreBoard = cameraScoreBoard;
    }

    /// <summary>
    /// Sends the boxers off stage. The camera interlude plays only if a camera was bound through
    /// BindScoreBoardCamera.
    /// </summary>
    public void PlayCameraInterlude() {
        CompetitionManager.Instance.BoxerGoOffStage();
        if (_cameraScoreBoard!=null) {
            _cameraScoreBoard.PlayInterlude(); 
        }
    }

    public void PlayDialogShow() {
        Show();
        // The button stays hidden during the in-animation; OnAnimDialogInEnd shows it only when
        // the match isn't finished.
        SetBtnClickToNextVisible(false);
        _animDialog.Play(ANIM_NAME_DIALOG_IN);
        BaseDialog<BattleDialog>.Instance.Hide();
    }

    private void OnAnimDialogInEnd() {
        if (!CompetitionManager.Instance.IsFinish) {
            SetBtnClickToNextVisible(true);
        }
    }

    public void PlayDialogHide() {
        // Update is unhooked before the out-animation so no statistics switch starts while the
        // board leaves. Removing it again in AfterHide has no effect on a C# event.
        UITimerManager.Instance.UpdateDelegateEvent -= Update;
        _animDialog.Play(ANIM_NAME_DIALOG_OUT);
        // Stops the board from catching clicks while it animates out.
        _canvasGroup.blocksRaycasts = false;
        SetBtnClickToNextVisible(false);
    }

    private void OnAnimDialogOutChangeRound() {
        ReloadNextRound();
    }

    private void OnAnimDialogOutEnd() {
        BattleContinue();
    }

    public void PlayAnimSwitchStatis(OnAnimEventHandle onAnimEndHandle = null) {
        // The callback defaults to null for ordinary round-to-round switches, so only the
        // end-of-match switch carries a follow-up.
        _onSwitchStatisEndHandle = onAnimEndHandle;
        switch (_statisType) {
        case StatisType.Round://当前为回合的统计信息
            // Round plays the clip forward from 0, and Total plays it backward from its end at
            // speed -1. One clip serves both directions, and the 0.5 midpoint event is crossed
            // either way, so ChangeStatis toggles each time.
            _animDialog[ANIM_NAME_STATIS_SWITCH].speed = 1;
            _animDialog[ANIM_NAME_STATIS_SWITCH].time = 0;
            _animDialog.Play(ANIM_NAME_STATIS_SWITCH);
            break;
        case StatisType.Total://当前为总统计信息
            _animDialog[ANIM_NAME_STATIS_SWITCH].speed = -1;
            _animDialog[ANIM_NAME_STATIS_SWITCH].time = _animDialog[ANIM_NAME_STATIS_SWITCH].length;
            _animDialog.Play(ANIM_NAME_STATIS_SWITCH);
            break;
        default:
            break;
        }
    }

    private void OnAnimSwitStatisMid() {
        ChangeStatis();//当摄像机拉近后，真正的切换回合统计和总统计
    }

    private void OnAnimSwitchStatisEnd() {
        if (_onSwitchStatisEndHandle != null) {
            _onSwitchStatisEndHandle();
        }
    }

    public void PlayCompetitionResult() {
        _animDialog.Play(ANIM_NAME_DIALOG_RESULT);
    }

    private void OnAnimCompetitionResultMid() {
        // Only the blue-win branch plays applause. Both branches replace the round label with the
        // result text.
        if (CompetitionManager.Instance.IsBlueWin) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.Applaud);
            _goPlayerWin.SetActive(true);
            _goPlayerLose.SetActive(false);
            _txtCenterRound.gameObject.SetActive(false);
            _txtCenterWin.text = LanguageManager.Instance.GetValue(1008012);
            _txtCenterWin.gameObject.SetActive(true);
        } else {
            _goPlayerWin.SetActive(false);
            _goPlayerLose.SetActive(true);
            _txtCenterRound.gameObject.SetActive(false);
            _txtCenterWin.text = LanguageManager.Instance.GetValue(1008013);
            _txtCenterWin.gameObject.SetActive(true);
        }
    }

    private void OnAnimCopetitionResultEnd() {
        ShowKOEffect();
        // The 0.5 second delay lets the KO effect start before the button and settlement. Club
        // info is recorded before SettleBoxerAndClubInfo, so the count-up starts from those values
        // and moves toward what SaveDataManager holds afterwards.
        UITimerManager.Instance.AddDelayInvoke(0.5f, () => {
            SetBtnClickToNextVisible(true);
            RecordCurClubInfo();
            CompetitionManager.Instance.SettleBoxerAndClubInfo();//结算赛局信息用于本地晋级、更新俱乐部信息等
            OpenLerpClubInfo();
        });
    }

    /// <summary>
    /// Must be called before the dialog is shown, because AfterShow reads the boxer states through
    /// ShowRoundStatis.
    /// </summary>
    public void BindBoxerState(string blueName, string bluePathFlag, BoxerState blueBoxerState, string redName, string redPathFlag, BoxerState redBoxerState) {
        _blueName = blueName;
        _redName = redName;
        _bluePathFlag = bluePathFlag;
        _redPathFlag = redPathFlag;
        _blueState = blueBoxerState;
        _redState = redBoxerState;
    }

    private void ShowCenterRound() {
        _txtCenterRound.gameObject.SetActive(true);
        _txtCenterWin.gameObject.SetActive(false);
        // Label followed by a space and the current round, such as the round word plus " 2".
        _txtCenterRound.text = LanguageManager.Instance.GetValue(1008010) + " " + CompetitionManager.Instance.CurRound;
    }

    private void ShowRoundStatis() {
        _blueScoreBoardInfo.ShowInfo(_blueName, _bluePathFlag, ScoreCalculManager.Instance.GetRoundScoreData(_blueState.BoxerCode));
        _redScoreBoardInfo.ShowInfo(_redName, _redPathFlag, ScoreCalculManager.Instance.GetRoundScoreData(_redState.BoxerCode));
        _statisType = StatisType.Round;
    }

    private void ShowTotalStatis() {
        _blueScoreBoardInfo.ShowInfo(_blueName, _bluePathFlag, ScoreCalculManager.Instance.GetTotalScoreData(_blueState.BoxerCode));
        _redScoreBoardInfo.ShowInfo(_redName, _redPathFlag, ScoreCalculManager.Instance.GetTotalScoreData(_redState.BoxerCode));
        _statisType = StatisType.Total;
    }

    private void SetClubInfo() {
        _txtScore.text = SaveDataManager.Instance.CurClubScore.ToString();
        _txtClubLv.text = SaveDataManager.Instance.CurClubLv.ToString();
        _imgClubFlag.sprite = UITools.LoadSprite(SaveDataManager.Instance.CurClubLogoIconPath);
        _imgClubColor.sprite = UITools.LoadSprite(SaveDataManager.Instance.CurClubColorPath);
        // Experience is shown as a fraction of the next level's requirement, using the same float
        // ratio as the count-up in Update.
        _imgClubExp.fillAmount = (float) SaveDataManager.Instance.CurClubExp/ SaveDataManager.Instance.CurUpClubExp;
    }

    private void RecordCurClubInfo() {
        _curLerpClubScore = SaveDataManager.Instance.CurClubScore;
        _curLerpClubLv = SaveDataManager.Instance.CurClubLv;
    }

    private void OpenLerpClubInfo() {
        _lerpClubScoreTime = 0;
        _lerpClubExpTime = 0;
        _isLerpClubInfo = true;
    }
    /// <summary>
    /// Flips between the two statistics views. Each Show method also updates _statisType, which
    /// sets the direction of the next switch animation.
    /// </summary>
    public void ChangeStatis() {
        switch (_statisType) {
        case StatisType.Round:
            ShowTotalStatis();
            break;
        case StatisType.Total:
            ShowRoundStatis();
            break;
        default:
            break;
        }
    }

    public void ReSetChangeStatisTime() {
        _switchStatisTime = 0;
    }

    private void ReloadNextRound() {
        CompetitionManager.Instance.ReloadNextRound();
        ShowCenterRound();
    }

    private void BattleContinue() {
        CompetitionManager.Instance.BoxerAppearOnStage();
        _cameraScoreBoard.BattleContinue();
    }

    private void ShowKOEffect() {
        // The KO effect appears only for a KO finish, placed over the loser: a blue win puts it at
        // the red position.
        if (!CompetitionManager.Instance.IsKoFinish) {//非KO胜利直接返回
            return;
        }
        if (CompetitionManager.Instance.IsBlueWin) {
            _goKoRoot.position = _redKOPos.position;
        }else {
            _goKoRoot.position = _blueKOPos.position;
        }
        _goKoRoot.gameObject.SetActive(true);
        _animKOEffect.Play(ANIM_NAME_KO_EFFECT);
    }

    private void HideKOEffect() {
        _goKoRoot.gameObject.SetActive(false);
    }

    private void SetBtnClickToNextVisible(bool b) {
        _btnClickToNext.enabled = b;
        // Alpha is zeroed on both paths. When the button is shown, ReadyClickToNext starts from
        // that invisible state.
        _txtClickToNextCanvasGroup.alpha = 0;
        if (b) {
            _animClickToNext.Play(ANIM_NAME_CLICK_TO_NEXT);
        } else {
            _animClickToNext.Stop(ANIM_NAME_CLICK_TO_NEXT);
        }
    }

    private void OnBtnClick(Button btn) {
        if (btn == _btnClickToNext) {
            // Settle music, round-end music and crowd cheer are stopped before either branch runs.
            BattleSounds.Instance.StopSound(BattleSounds.BattleSoundType.BGM_Settle);
            BattleSounds.Instance.StopSound(BattleSounds.BattleSoundType.BGM_RoundEnd);
            UISounds.Instance.StopBgmCheer();
            if (CompetitionManager.Instance.IsFinish) {
                // After a finished match, a blue win goes to the reward step and a loss goes
                // straight back to the club scene.
                if (CompetitionManager.Instance.IsBlueWin) {
                    WinClickToNext();
                }else {
                    ClickToBackMainMenu();
                }
            }else {
                PlayDialogHide();
            }
        }

    }

    private void WinClickToNext() {
        SetBtnClickToNextVisible(false);
        ItemContent content = UtilsTools.FindItemContent((int)MyItems.Money_1);
        var item = LanguageManager.Instance.GetValue(content.NameId);
        // The prize is added here. The tips dialog also gets ClickToBackMainMenu and a second
        // callback that adds the same amount again; when each runs depends on BonusDialog.
        SaveDataManager.Instance.AddMoney(PlayerDataManager.Instance.CompetitionWinMoney);
        BonusDialog.Instance.ShowBonusGetItemTips(content.IconPath,item,PlayerDataManager.Instance.CompetitionWinMoney ,
            ClickToBackMainMenu,()=>SaveDataManager.Instance.AddMoney(PlayerDataManager.Instance.CompetitionWinMoney));
    }
    static BonusDialog.OnClickHandle fz;
    private void ClickToBackMainMenu() {
        SetBtnClickToNextVisible(false);        

        // SimulateClubBattle runs before the club scene is loaded by index.
        SaveDataManager.Instance.SimulateClubBattle();
        SceneMoudle.SceneManager.Instance.LoadSceneByIndex((int) Constant.SceneIndex.ClubScene);
    }

}
