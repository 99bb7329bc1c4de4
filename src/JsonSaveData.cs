/// <summary>
/// 存档数据，公共字段由SaveDataManager读写，JsonManager整体存读
/// </summary>
public class JsonSaveData
{
    #region 俱乐部
    /// <summary>
    /// Every member is a public field. JsonManager's options include fields, so each one is written
    /// and read back under its own name.
    /// </summary>
    public bool IsCreateClub;
    public string ClubName;
    public string ClubLogoIconPath;
    public string ClubColorPath;
    public int ClubLv;
    public int ClubExp;
    public int MaxClubLv;
    public int ClubScore;
    public int HighestRankScore;
    #endregion

    #region 拳手与敌人
    /// <summary>
    /// Ids are plain ints; nothing in this class checks them against the lists further down.
    /// </summary>
    public int CurBoxerId;
    public int CurEnemyBoxerId;
    public string EnemyName;
    public int EnemyGloveId;
    public int EnemyShortId;
    public int EnemyClubId;
    public int EnemyAiConfigId;
    public int EnemyVit;
    public int EnemyStr;
    public int EnemySta;
    public int EnemySpe;
    #endregion

    #region 购买与弹窗
    public bool IsVip;
    public bool IsBuyMobieBag;
    public bool HasSuperPackageOrNoAdv;
    public bool ShowOnePopUpDialog;
    public bool ShowInterstitialOneTimePerDay;
    public int RewardDoubleTime;
    #endregion

    #region 记录日期
    /// <summary>
    /// Each dated record is split into separate year, month and day ints, three fields per record.
    /// </summary>
    public int DayVipShowRecordYear;
    public int DayVipShowRecordMonth;
    public int DayVipShowRecordDay;
    public int DayAwardRecordYear;
    public int DayAwardRecordMonth;
    public int DayAwardRecordDay;
    public int VideoAdAwardMoneyRecordYear;
    public int VideoAdAwardMoneyRecordMonth;
    public int VideoAdAwardMoneyRecordDay;
    public int VideoAdAwardEnergyRecordYear;
    public int VideoAdAwardEnergyRecordMonth;
    public int VideoAdAwardEnergyRecordDay;
    public int RewardDoubleRecordYear;
    public int RewardDoubleRecordMonth;
    public int RewardDoubleRecordDay;
    public int RewardAlieveDayYear;
    public int RewardAlieveDayMonth;
    public int RewardAlieveDayDay;
    public int CloseClubInfoRecordYear;
    public int CloseClubInfoRecordMonth;
    public int CloseClubInfoRecordDay;
    #endregion

    #region 列表
    /// <summary>
    /// These arrays have no initial value, so a fresh record or a file lacking one of them leaves
    /// it null until filled.
    /// </summary>
    public JsonBoxerInfo[] BoxerInfo;
    public JsonGloveInfo[] GlovesInfo;
    public JsonShortInfo[] ShortsInfo;
    public JsonEnemyClubInfo[] EnemyClubInfo;
    public JsonRankScoreAwardInfo[] RankScoreAwardInfos;
    public JsonItemInfo[] ItemInfos;
    #endregion
}
