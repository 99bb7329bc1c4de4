/*
 * Holds per-session player state in a lazily created singleton that survives scene loads: energy
 * regeneration timing, competition stake and reward, flags for VIP, package, interstitial and
 * rating pop-ups, and daily and video-ad rewards. Lasting balances and dates live in
 * SaveDataManager and PlayerPrefsTools; this class reads them in Init and writes to them when
 * energy regenerates or a reward is claimed. Pop-ups follow one pattern: a Padding or Set method
 * raises a flag, an IsNeedShow property exposes it, and a Done method lowers it. Energy recovery
 * runs each frame only after OpenEnergyRecoveryLogic and stops at CloseEnergyRecoveryLogic.
 */
using UnityEngine;

public class PlayerDataManager : MonoBehaviour {
    /// <summary>
    /// Signature of the events raised, with no arguments, after a video-ad reward has been granted.
    /// </summary>
    public delegate void DoneGetVideoAdAwardEventHandle();

    private bool _isOpenRecoveryEnergy;                             //是否开启能量恢复逻辑
    private long _lastRecoveryEnergyTimeStamp;                      //上次回复体力时间戳
    /// <summary>
    /// Seconds left until the next energy point, only updated on frames where energy is below full
    /// and no point has accrued yet.
    /// </summary>
    private int _recoveryEnergySecond;                              //恢复体力时间

    private bool _isNeedShowDayVip;                                 //是否需要展示今日限时特惠VIP
    private bool _isNeedShowFirstCompetitionVip;                    //是否需要展示第一次竞技完成弹出的VIP
    private bool _isNeedShowDefeatVip;                              //是否需要展示连败VIP
    private bool _isNeedShowSuperPackageWhenWin;                    //是否需要显示超级礼包2
    private bool _isNeedShowInterstitialWhenWin;                    //是否需要显示插屏广告
    private bool _isNeedShowEvaluationWhenWin;                      //是否需要显示给予好评小窗

    private int _defeatNum;                                         //失败计数

    private int _winNum;                                            //胜利计数

    private bool _haveDayAward;                                     //每日奖励
    private bool _haveVideoAdAwardMoney;                            //看视频广告奖励金币
    private bool _haveVideoAdAwardEnergy;                           //看视频广告奖励体力
    private bool _haveVideoAdAwardDouble;                           //看视频广告翻倍
    private bool _haveVideoAlieve;                                  //看视频广告游戏复活
    public const int _ResurgenceForMoney = 80;                           //复活花费的钻石数量
    public const int _AddTimeForMoney = 80;                              //增加时间花费的钻石数量

    public DoneGetVideoAdAwardEventHandle OnDoneGetVideoAdAwardMoneyEvent;
    public DoneGetVideoAdAwardEventHandle OnDoneGetVideoAdAwardEnergyEvent;

    private int _consecutiveVictoryNum;                             //连胜计数

    private bool _isNeedShowEvaluationDialog;                       //是否需要显示给予好评小窗
    private bool _haveEvaluated;                                    //玩家是否已经评价

    private bool _closedFiveStarWind;                               //玩家是否关闭星级评价领取奖励页

    private bool ShowInterstitialOneTimePerDay;

    #region (Singleton)PlayerData

    private static readonly object _lock = new object();
    private static PlayerDataManager _instance;

    /// <summary>
    /// Double-checked locking creates the object once, marks it DontDestroyOnLoad and runs Init;
    /// only an instance made here is stored in _instance.
    /// </summary>
    public static PlayerDataManager Instance {
        get {
            if (_instance == null) {
                lock (_lock) {
                    if (_instance == null) {
                        GameObject _base_obj = new GameObject("(Singleton)PlayerData");
                        DontDestroyOnLoad(_base_obj);
                        _instance = _base_obj.AddComponent<PlayerDataManager>();
                        _instance.Init();
                    }
                }
            }
            return _instance;
        }
    }

    #endregion

    /// <summary>
    /// Per-launch reset: the day VIP offer is always pending at start, the other pop-up flags are
    /// cleared, and the loss and win counters start at zero.
    /// </summary>
    private void Init() {
        _isOpenRecoveryEnergy = false;

        _isNeedShowDayVip = true;
        _isNeedShowFirstCompetitionVip = false;
        _isNeedShowDefeatVip = false;
        _isNeedShowSuperPackageWhenWin = false;
        _isNeedShowInterstitialWhenWin = false;
        _isNeedShowEvaluationDialog = false;
        _haveEvaluated = false;
        _closedFiveStarWind = false;

        // Reads SaveDataManager, so it has to be usable by the time the singleton is first
        // requested.
        CheckVideoAdAwardState();

        //每日奖励
        if (!SaveDataManager.Instance.IsSameDayAwardDay) {
            _haveDayAward = true;
        } else {
            _haveDayAward = false;
        }

        //连败重置
        _defeatNum = 0;
        //终胜场重置
        _winNum = 0;

        // Loads the saved timestamp so recovery picks up time that passed while the game was
        // closed.
        RefreshLastRecoveryEnergyTimeStamp();
    }

    private void Update() {
        if (_isOpenRecoveryEnergy) {
            RecoveryEnergyLogic();
        }
    }

    #region 能量恢复逻辑
    private void RefreshLastRecoveryEnergyTimeStamp() {
        _lastRecoveryEnergyTimeStamp = PlayerPrefsTools.LastRecoveryEnergyTimeStamp;
    }

    /// <summary>
    /// 开启体力恢复定时逻辑
    /// 请在需要的时候调用
    /// </summary>
    public void OpenEnergyRecoveryLogic() {
        _isOpenRecoveryEnergy = true;
        RefreshLastRecoveryEnergyTimeStamp();
    }

    /// <summary>
    /// 关闭体力恢复
    /// </summary>
    public void CloseEnergyRecoveryLogic() {
        _isOpenRecoveryEnergy = false;
    }

    /// <summary>
    /// 体力恢复逻辑
    /// </summary>
    private void RecoveryEnergyLogic() {
        // While energy is full the timestamp keeps moving to now, so time spent at full energy
        // never counts toward later recovery.
        if (SaveDataManager.Instance.IsFullEnergy) {
            PlayerPrefsTools.SetLastRecoveryEnergyTimeStamp(UtilsTools.GetTimeNowTimeStamp());
            RefreshLastRecoveryEnergyTimeStamp();
            return;
        }

        long _time_now = UtilsTools.GetTimeNowTimeStamp();
        // Whole intervals become energy points and the remainder carries over; non-VIP with 600 s
        // and a gap of 1450 s gives 2 points and 250 s left.
        long _delt_time = _time_now - _lastRecoveryEnergyTimeStamp;
        int _recovery_energy_num = (int)(_delt_time / (long)GetCurRecoveryEnergyTime());
        int _reset_time = (int)(_delt_time % (long)GetCurRecoveryEnergyTime());
        if (_recovery_energy_num > 0) {
            SaveDataManager.Instance.RecoveryEnergy(_recovery_energy_num);
            if (!SaveDataManager.Instance.IsFullEnergy) {
                // Back-dating the new timestamp by the remainder keeps those 250 s toward the next
                // point; if energy is now full this is skipped and the full branch resets it on
                // the next frame.
                PlayerPrefsTools.SetLastRecoveryEnergyTimeStamp(UtilsTools.GetTimeNowTimeStamp() - _reset_time);
            }
            RefreshLastRecoveryEnergyTimeStamp();
        } else {
            // With a gap of 250 s and a 600 s interval this shows 350 s until the next point.
            _recoveryEnergySecond = GetCurRecoveryEnergyTime() - _reset_time;
        }
    }

    public int RecoveryEnergySecond {
        get { return _recoveryEnergySecond; }
    }

    /// <summary>
    /// VIP players regain one point every 300 seconds and others every 600, so the divisor above is
    /// never zero.
    /// </summary>
    private int GetCurRecoveryEnergyTime() {
        if (SaveDataManager.Instance.IsVip) {
            return 300;
        } else {
            return 600;
        }
    }
    #endregion

    #region 竞技相关
    //计算竞技胜利获得的金币
    public void CalculWinMoney(int costMoney) {
        if (SaveDataManager.Instance.IsVip) {
            _competitionWinMoney = costMoney * 3 * 2;
        } else {
            _competitionWinMoney = costMoney * 3;
        }
    }

    //胜利获得的金币数
    public int CompetitionWinMoney {
        get { return _competitionWinMoney; }
    }

    //复活花费的钻石数量
    public int ResurgenceForMoney {
        get { return _ResurgenceForMoney; }
    }

    //增加时间花费的钻石数量
    public int AddTimeForMoney {
        get { return _AddTimeForMoney; }
    }

    //竞技消耗的金币数
    public int CompetitionCostMoney {
        get { return _competitionCostMoney; }
    }


    //竞技消耗的体力数
    public int CompetitionCostEnergy {
        get { return _competitionCostEnergy; }
    }

    /// <summary>
    /// CutCompetitionCost deducts exactly the amounts stored here, so set them first; unset amounts
    /// are 0.
    /// </summary>
    public void SetCompetitionCost(int costMoney, int costEnergy) {
        _competitionCostMoney = costMoney;
        _competitionCostEnergy = costEnergy;
    }

    //扣除竞技需要花费的金币和体力
    public void CutCompetitionCost() {
        SaveDataManager.Instance.CutMoney(_competitionCostMoney);
        SaveDataManager.Instance.CutEnery(_competitionCostEnergy);
    }     
    #endregion

    #region 弹出窗逻辑相关

    public bool IsNeedShowDayVip {
        get { return _isNeedShowDayVip; }
    }

    public bool IsNeedShowFirstCompetitionVip {
        get { return _isNeedShowFirstCompetitionVip; }
    }

    public bool IsNeedShowDefeatVip {
        get { return _isNeedShowDefeatVip; }
    }

    public bool IsNeedShowSuperPackageWhenWin {
        get { return _isNeedShowSuperPackageWhenWin; }
    }

    public bool IsNeedShowInterstitialWhenWin {
        get { return _isNeedShowInterstitialWhenWin; }
    }

    public bool IsNeedShowEvaluationDialog {
        get { return _isNeedShowEvaluationDialog; }
    }


    /// <summary>
    /// Records the show time in SaveDataManager, but Init raises the flag again on the next launch
    /// regardless.
    /// </summary>
    public void DoneShowDayVip() {
        _isNeedShowDayVip = false;
        SaveDataManager.Instance.RefreshDayShowVipRecordTime();
    }

    public void DoneShowFirstCompetitionVip() {
        _isNeedShowFirstCompetitionVip = false;
    }

    public void PaddingShowFirstCompetitionVip() {
        _isNeedShowFirstCompetitionVip = true;
    }

    public void PaddingShowDefeatVip() {
        _isNeedShowDefeatVip = true;
    }

    public void DoneShowDefeatVip() {
        _isNeedShowDefeatVip = false;
    }

    public void SetWinSuperPackagePopUp() {
        _isNeedShowSuperPackageWhenWin = true;
    }

    public void DoneSuperPackageWinPopUp() {
        _isNeedShowSuperPackageWhenWin = false;
    }

    public void SetWinInterstitial() {
        _isNeedShowInterstitialWhenWin = true;
    }

    public void DoneWinInterstitial() {
        _isNeedShowInterstitialWhenWin = false;
    }


    //每日奖励
    public bool HaveDayAward {
        get {
            return _haveDayAward;
        }
    }

    /// <summary>
    /// Grants 300 coins, shows the tip, clears the flag and saves today's date; it does not check
    /// HaveDayAward itself, so callers gate it.
    /// </summary>
    public void DoneDayAward() {
        SaveDataManager.Instance.AddMoney(300);
        BaseDialog<TipsDialog>.Instance.ShowDayAwardTips(300, null);
        _haveDayAward = false;
        SaveDataManager.Instance.RefreshDayAwardRecordTime();
    }

    /// <summary>
    /// A loss breaks the win streak; every second loss in a row raises the defeat VIP offer and
    /// restarts the count, so it appears on losses 2, 4, 6 and so on.
    /// </summary>
    public void AddDefeatNum() {
        ResetVictoryNum();

        _defeatNum += 1;
        if(_defeatNum >= 2) {
            PaddingShowDefeatVip();

            ResetDefeatNum();
        }
    }

    public int GetDefeatNum() {
        return _defeatNum;
    }

    public void ResetDefeatNum() {
        _defeatNum = 0;
    }

    /// <summary>
    /// _winNum counts calls this session and is only reset in Init; the package is offered on the
    /// 3rd, 6th, 9th, 15th and 20th call and never after the 20th.
    /// </summary>
    public void SetSuperPackagePopUpCondition() {
        _winNum += 1;
        switch (_winNum) {
            case 3:
                      SetWinSuperPackagePopUp();
                      break;
            case 6:
                      SetWinSuperPackagePopUp();
                      break;
            case 9:
                      SetWinSuperPackagePopUp();
                      break;
            case 15:
                      SetWinSuperPackagePopUp();
                      break;
            case 20:
                      SetWinSuperPackagePopUp();
                      break;
        }
    }

    /// <summary>
    /// Once the rating award is claimed (stored as 1) nothing is raised; otherwise the prompt
    /// appears only when the lifetime win count is exactly 5, 9, 15, 20, 25 or 30.
    /// </summary>
    public void EvaluationPopUp() {
        if (PlayerPrefs.GetInt(PlayerPrefsName.HaveGetEvaluationAward, 0) == 1) {
            return;
        }

        switch (SaveDataManager.Instance.TotalWinCount) {
            case 5:

                _isNeedShowEvaluationDialog = true;
                break;
            case 9:

                _isNeedShowEvaluationDialog = true;
                break;
            case 15:

                _isNeedShowEvaluationDialog = true;
                break;
            case 20:

                _isNeedShowEvaluationDialog = true;
                break;
            case 25:

                _isNeedShowEvaluationDialog = true;
                break;
            case 30:

                _isNeedShowEvaluationDialog = true;
                break;
        }
    }

    public void HaveEvaluated() {
        _haveEvaluated = true;
    }
    #endregion

    #region 视频广告奖励相关
    //看视频是否可翻倍
    public void CheckVideoAdAwardBoubleState() {
        _haveVideoAdAwardDouble = true;
    }

    //能否复活
    public bool CheckVideohaveAlieve() {
        return true;
    }

    //是否能领取视频广告奖励
    public bool HaveVideoAdAwardMoney {
        get {
            return _haveVideoAdAwardMoney;
        }
    }

    //是否能领取视频广告奖励
    public bool HaveVideoAdAwardEnergy {
        get {
            return _haveVideoAdAwardEnergy;
        }
    }
    
    //是否能领取视频广告翻倍奖励
    public bool HaveVideoAdAwardDouble {
        get {
            return _haveVideoAdAwardDouble;
        }
    }

    //是否能领取视频广告复活
    public bool HaveVideoAlieveTime {
        get {
            return _haveVideoAlieve;
        }
    }

    /// <summary>
    /// Each video-ad reward can be claimed once per day: it starts available and is withdrawn if
    /// SaveDataManager reports it already taken today.
    /// </summary>
    private void CheckVideoAdAwardState() {
        _haveVideoAdAwardMoney = true;
        _haveVideoAdAwardEnergy = true;

        if (SaveDataManager.Instance.IsSameDayVideoAdAwardMoney) {
            _haveVideoAdAwardMoney = false;
        }

        if (SaveDataManager.Instance.IsSameDayVideoAdAwardEnergy) {
            _haveVideoAdAwardEnergy = false;
        }
    }

    /// <summary>
    /// Adds 200 coins and shows the tip before DoneGetVideoAdAwardMoney notifies listeners, so they
    /// see the new balance.
    /// </summary>
    public void GetVideoAwardMoney() {
        SaveDataManager.Instance.AddMoney(200);
        BaseDialog<TipsDialog>.Instance.ShowGetItemTips(UtilsTools.MoneyIconPath, UtilsTools.ItemMoneyName, 200, null);
        DoneGetVideoAdAwardMoney();
    }

    /// <summary>
    /// Same flow as the coin reward, granting 3 energy.
    /// </summary>
    public void GetVideoAwardEnergy() {
        SaveDataManager.Instance.AddEnergy(3);
        BaseDialog<TipsDialog>.Instance.ShowGetItemTips(UtilsTools.EnergyIconPath, UtilsTools.ItemEnergyName, 3, null);
        DoneGetVideoAdAwardEnergy();
    }

    private void DoneGetVideoAdAwardMoney() {
        _haveVideoAdAwardMoney = false;
        SaveDataManager.Instance.RefreshVideoAdAwardMoneyRecordTime();
        // The delegate is null when nothing has subscribed, hence the check before invoking.
        if (OnDoneGetVideoAdAwardMoneyEvent != null) OnDoneGetVideoAdAwardMoneyEvent();
    }

    private void DoneGetVideoAdAwardEnergy() {
        _haveVideoAdAwardEnergy = false;
        SaveDataManager.Instance.RefreshVideoAdAwardEnergyRecordTime();
        if (OnDoneGetVideoAdAwardEnergyEvent != null) OnDoneGetVideoAdAwardEnergyEvent();
    }
    #endregion

    #region 好评弹出窗相关逻辑

    //第一次好评弹出窗、检测是否需要弹出好评窗
    public void CheckFirstPopUpEvaluationDialog() {
        // The first rating prompt appears once the player has played at least 5 competitions,
        // unless it was already shown or the award was claimed; resetting the streak makes later
        // streak prompts count from zero.
        if (PlayerPrefsTools.HaveShowFirstEvaluationPopUp) {
            return;
        }
        if (SaveDataManager.Instance.TotalCompetitionCount >= 5) {

            if (PlayerPrefs.GetInt(PlayerPrefsName.HaveGetEvaluationAward, 0) == 1) {
                return;
            }
            _isNeedShowEvaluationDialog = true;
            ResetVictoryNum();
        }
    }

    /// <summary>
    /// A win clears the loss count; streaks only count after the first prompt has been shown, and
    /// every third win in a row raises the prompt and restarts the count.
    /// </summary>
    public void AddVictoryNum() {
        ResetDefeatNum();

        if (!PlayerPrefsTools.HaveShowFirstEvaluationPopUp) {
            return;
        }

        _consecutiveVictoryNum += 1;
        if (_consecutiveVictoryNum >= 3) {
            PaddingShowEvaluation();

            ResetVictoryNum();
        }
    }

    public void ResetVictoryNum() {
        _consecutiveVictoryNum = 0;
    }

    public void PaddingShowEvaluation() {
        _isNeedShowEvaluationDialog = true;
    }

    /// <summary>
    /// Saving that the first prompt was shown is what turns on streak counting in AddVictoryNum.
    /// </summary>
    public void DoneShowEvaluation() {
        if (!PlayerPrefsTools.HaveShowFirstEvaluationPopUp) {
            PlayerPrefsTools.SetHaveShowFirstEvaluationPopUp(true);
        }
        _isNeedShowEvaluationDialog = false;
    }

    public bool ClosedFiveStarWind {
        get { return _closedFiveStarWind; }
    }

    public void DoneCloseFiveStarWind() {
        _closedFiveStarWind = true;
    }

    #endregion

    #region 保存竞技数据相关

    /// <summary>
    /// Competition amounts set by CalculWinMoney and SetCompetitionCost; they default to 0.
    /// </summary>
    private int _competitionWinMoney;
    private int _competitionCostMoney;
    private int _competitionCostEnergy;
    #endregion


}
