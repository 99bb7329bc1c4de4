/*
 * Keeps the player's progress in one JsonSaveData object, which is loaded from or written to a
 * JSON file under Unity's persistent data path and exposed through a lazily created singleton
 * component. The first access to Instance builds a GameObject that survives scene loads,
 * subscribes the internal refresh handlers, then either reads the existing file or builds a fresh
 * save from the ContentManager tables. Most mutating methods change the in-memory object and then
 * call Save, while a few setters and counters leave saving to a later call. A club level change or
 * a new highest rank score raises an event whose handlers recompute unlock and reward states.
 * Match settlement, enemy generation and the daily same-day checks all read and write that same
 * shared save object, while a few small counters live in PlayerPrefs instead of the JSON file.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;

/// <summary>
/// Every member works on the single _jsonSaveData reference, and reaching the class through
/// Instance is what makes Init run before that reference is used.
/// </summary>
public class SaveDataManager : MonoBehaviour
{
    /// <summary>
    /// Parameterless handler type shared by all five events, so subscribers get no payload and must
    /// re-read whatever state they need.
    /// </summary>
    public delegate void EventHandle();
    /// <summary>
    /// Raised only through InvokeOnRefreshHighestRankEvent, which UpdateHighestRankScore calls
    /// after storing a strictly higher score; EventSubion attaches RefreshRankScoreAwardState here.
    /// </summary>
    public event EventHandle OnRefreshHighestRankEvent; //刷新最高排位分事件
    /// <summary>
    /// Raised through InvokeOnCulbLvChangeEvent after club creation and after each settled match;
    /// the boxer, glove and short unlock refreshes are attached in that order, and each of them
    /// saves.
    /// </summary>
    public event EventHandle OnCulbLvChangeEvent;       //刷新斗士
    /// <summary>
    /// Raised from Additem and CutItem when the changed item is the energy item, which is how
    /// AddEnergy, CutEnery and RecoveryEnergy reach it.
    /// </summary>
    public event EventHandle OnEneryRefreshEvent;       //刷新能量
    /// <summary>
    /// Raised from Additem and CutItem when the changed item is the money item, so AddMoney,
    /// CutMoney, the Buy methods and CreateClub can fire it.
    /// </summary>
    public event EventHandle OnMoneyRefreshEvent;       //刷新金钱
    /// <summary>
    /// Raised by ActivateVip after the VIP boxers are owned and also by NoAdv, so a subscriber
    /// cannot tell those two callers apart from the event alone.
    /// </summary>
    public event EventHandle OnVipActivateEvent;        //VIP解锁事件


    //单例中心
    public static string PATH_SAVE = Application.persistentDataPath + "/Save.Json";
    /// <summary>
    /// Stays null until the first read of Instance, which creates the component once.
    /// </summary>
    private static SaveDataManager _instance = null;
    /// <summary>
    /// Guards creation so that two threads entering the getter together produce only one component.
    /// </summary>
    private static readonly object _lock = new object();

    //存读档
    private JsonSaveData _jsonSaveData = null;

    #region «Property»

    public static SaveDataManager Instance
    {
        get
        {
            // The outer check lets the common path return without taking the lock once the
            // instance exists; the inner check inside the lock stops a second creation by a thread
            // that was waiting.
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        GameObject singleTon = new GameObject("(Singleton)SaveDataManager");
                        // Keeps the singleton object, and with it the loaded save, alive across
                        // scene changes.
                        DontDestroyOnLoad(singleTon);
                        _instance = singleTon.AddComponent<SaveDataManager>();
                        // _instance is assigned before Init runs, so an exception thrown from Init
                        // leaves _instance set, and later reads return that same component without
                        // running Init again.
                        _instance.Init();
                    }
                }
            }
            return _instance;
        }
    }


    /// <summary>
    /// 获取数据信息
    /// </summary>
    public JsonSaveData Data
    {
        get
        {
            // Returns the live save object, the same reference as JsonSaveData, so changes made
            // through it reach disk only when something later calls Save.
            return _jsonSaveData;
        }
    }

    /// <summary>
    /// 是否创建了俱乐部
    /// </summary>
    public bool IsCreatedClub
    {
        get
        {
            // False on a freshly created save until CreateClub sets it.
            return _jsonSaveData.IsCreateClub;
        }

    }

    /// <summary>
    /// 当前俱乐部名称
    /// </summary>
    public string CurClubName
    {
        get
        {
            return _jsonSaveData.ClubName;
        }
    }

    /// <summary>
    /// 俱乐部Logo图标路径
    /// </summary>
    public string CurClubLogoIconPath
    {
        get
        {
            return _jsonSaveData.ClubLogoIconPath;
        }
    }

    /// <summary>
    /// 俱乐部颜色图标路径
    /// </summary>
    public string CurClubColorPath
    {
        get
        {
            return _jsonSaveData.ClubColorPath;
        }
    }

    /// <summary>
    /// 俱乐部等级
    /// </summary>
    public int CurClubLv
    {
        get
        {
            return _jsonSaveData.ClubLv;
        }
        set
        {
            // The level, experience and score setters write straight into the save without saving
            // or raising OnCulbLvChangeEvent, so a caller that changes the level must invoke the
            // event and call Save itself for unlock states to refresh and the value to persist.
            _jsonSaveData.ClubLv = value;
        }
    }

    /// <summary>
    /// 俱乐部经验
    /// </summary>
    public int CurClubExp
    {
        get
        {
            return _jsonSaveData.ClubExp;
        }
        set
        {
            _jsonSaveData.ClubExp = value;
        }
    }

    /// <summary>
    /// 俱乐部排位积分
    /// </summary>
    public int CurClubScore
    {
        get
        {
            return _jsonSaveData.ClubScore;
        }
        set
        {
            _jsonSaveData.ClubScore = value;
        }
    }

    /// <summary>
    /// 最大俱乐部等级
    /// </summary>
    public int MaxClubLv
    {
        get
        {
            return _jsonSaveData.MaxClubLv;
        }
    }
    /// <summary>
    /// 是否为最大俱乐部等级
    /// </summary>
    public bool IsMaxClubLv
    {
        get
        {
            // Equality with the highest Level found in the club experience table at first
            // creation; with table levels 1 to 30, MaxClubLv is 30 and this is true only when
            // ClubLv is exactly 30.
            return _jsonSaveData.MaxClubLv == _jsonSaveData.ClubLv;
        }
    }

    /// <summary>
    /// 当前升级所需经验
    /// </summary>
    public int CurUpClubExp
    {
        get
        {
            // Looks the current level up in the club experience table on every read and throws if
            // that level has no row.
            return GetClubUpLvExp(_jsonSaveData.ClubLv);
        }
    }

    /// <summary>
    /// 当前拳手Id
    /// </summary>
    public int CurBoxerId
    {
        get
        {
            return _jsonSaveData.CurBoxerId;
        }
    }

    /// <summary>
    /// 当前拳手名称
    /// </summary>
    public string CurBoxerName
    {
        get
        {
            // Both name getters go through CurBoxerInfo, so they throw when CurBoxerId is not in
            // the saved boxer list.
            return CurBoxerInfo.Name;
        }

    }

    /// <summary>
    /// 当前拳手中文名
    /// </summary>
    public string CurBoxerCnName
    {
        get
        {
            return CurBoxerInfo.CnName;
        }
    }

    /// <summary>
    /// 当前敌人的名称
    /// </summary>
    public string CurEnemyName
    {
        get
        {
            return _jsonSaveData.EnemyName;
        }
    }

    /// <summary>
    /// 当前敌人的拳手Id
    /// </summary>
    public int CurEnemyBoxerId
    {
        get
        {
            return _jsonSaveData.CurEnemyBoxerId;
        }
    }

    /// <summary>
    /// 当前敌人拳套的ID
    /// </summary>
    public int CurEnemyGloveId
    {
        get
        {
            return _jsonSaveData.EnemyGloveId;
        }
    }

    /// <summary>
    /// 当前敌人短裤的ID
    /// </summary>
    public int CurEnemyShortId
    {
        get
        {
            return _jsonSaveData.EnemyShortId;
        }
    }

    /// <summary>
    /// 当前敌人俱乐部的信息
    /// </summary>
    public JsonEnemyClubInfo CurEnemyClubInfo
    {
        get
        {
            // Resolved by id from the saved enemy club list on every read, and throws if
            // EnemyClubId matches no saved club.
            return FindJsonEnemyClubInfo(_jsonSaveData.EnemyClubId);
        }
    }

    /// <summary>
    /// 当前敌人的AI配置Id
    /// </summary>
    public int CurEnemyAiConfigId
    {
        get
        {
            return _jsonSaveData.EnemyAiConfigId;
        }
    }

    /// <summary>
    /// 当前敌人状态体力
    /// </summary>
    public int EnemyVit
    {
        get
        {
            // The four enemy stats hold the values RandomSetEnemyProperty last rolled and change
            // only when RandomNewEnemy runs.
            return _jsonSaveData.EnemyVit;
        }
    }
    /// <summary>
    /// 当前敌人状态力量
    /// </summary>
    public int EnemyStr
    {
        get
        {
            return _jsonSaveData.EnemyStr;
        }
    }
    /// <summary>
    /// 当前敌人状态耐力
    /// </summary>
    public int EnemySta
    {
        get
        {
            return _jsonSaveData.EnemySta;
        }
    }
    /// <summary>
    /// 当前敌人状态速度
    /// </summary>
    public int EnemySpe
    {
        get
        {
            return _jsonSaveData.EnemySpe;
        }
    }

    /// <summary>
    /// 金币数量
    /// </summary>
    public int Money
    {
        get
        {
            // Money and Energy are the Count of the matching ItemInfos entry, found by linear
            // search; a save whose item list lacks that id throws here.
            return FindJsonItemInfo((int)UtilsTools.ItemIdGlobal.MONEY).Count;
        }
    }

    /// <summary>
    /// 能量数量
    /// </summary>
    public int Energy
    {
        get
        {
            return FindJsonItemInfo((int)UtilsTools.ItemIdGlobal.ENERGY).Count;
        }
    }


    /// <summary>
    /// 当前拳手信息
    /// </summary>
    public JsonBoxerInfo CurBoxerInfo
    {
        get
        {
            // Looked up by id on each access rather than cached, so it follows SetCurBoxer and
            // CreateClub at once.
            return FindJsonBoxerInfo(CurBoxerId);
        }
    }

    /// <summary>
    /// 拳手信息
    /// </summary>
    public JsonBoxerInfo[] BoxersInfo
    {
        get
        {
            // These array getters hand out the save's own arrays, so element changes made by
            // callers change the save directly.
            return _jsonSaveData.BoxerInfo;
        }
    }
    /// <summary>
    /// 拳套信息列表
    /// </summary>
    public JsonGloveInfo[] GloveInfos
    {
        get
        {
            return _jsonSaveData.GlovesInfo;
        }
    }
    /// <summary>
    /// 短裤信息列表
    /// </summary>
    public JsonShortInfo[] ShortInfos
    {
        get
        {
            return _jsonSaveData.ShortsInfo;
        }
    }

    /// <summary>
    /// 返回游戏配置中的AI俱乐部
    /// </summary>
    public JsonEnemyClubInfo[] EnemyClubInfos
    {
        get
        {
            return _jsonSaveData.EnemyClubInfo;
        }
    }

    /// <summary>
    /// 获取玩家拳手获胜总场数
    /// </summary>
    public int TotalWinCount
    {
        get
        {
            // Sums over every boxer, owned or not; GetClubWinAndTotalCount yields this and the
            // total match count in one pass.
            int totalCount = 0;
            for (int i = 0; i < BoxersInfo.Length; i++)
            {
                totalCount += BoxersInfo[i].WinCount;
            }
            return totalCount;
        }

    }

    /// <summary>
    /// 获取玩家总比赛场数
    /// </summary>
    public int TotalCompetitionCount
    {
        get
        {
            int totalCount = 0;
            for (int i = 0; i < BoxersInfo.Length; i++)
            {
                totalCount += BoxersInfo[i].TotalCount;
            }
            return totalCount;
        }

    }

    /// <summary>
    /// 获取明星拳手，胜率最高的拳手
    /// </summary>
    public JsonBoxerInfo StarBoxerInfo
    {
        get
        {
            // Copies into a new list before sorting so that the saved BoxerInfo array keeps its
            // order.
            List<JsonBoxerInfo> list = new List<JsonBoxerInfo>();
            list.AddRange(_jsonSaveData.BoxerInfo);
            list.Sort(new JsonBoxerInfo.WinRateCompare());
            // Returns whichever boxer the WinRateCompare comparer puts first, and throws when the
            // save holds no boxers at all.
            if (list.Count > 0)
            {
                return list[0];
            }
            else
            {
                throw new Exception("拳手为空！");
            }
        }
    }

    /// <summary>
    /// 获取存档信息类
    /// </summary>
    public JsonSaveData JsonSaveData
    {
        get
        {
            // Same reference as Data.
            return _jsonSaveData;
        }
    }

    /// <summary>
    /// 牌位赛最高分
    /// </summary>
    public int HighestRankScore
    {
        get
        {
            // Written only by UpdateHighestRankScore, which only ever raises it; a new save starts
            // it at 600.
            return _jsonSaveData.HighestRankScore;
        }
    }

    /// <summary>
    /// 获取牌位赛奖励信息
    /// </summary>
    public JsonRankScoreAwardInfo[] RankScoreAwardInfos
    {
        get
        {
            // One entry per rank award row, carrying the IsCanGet and HaveGet flags that the
            // refresh and claim methods set.
            return _jsonSaveData.RankScoreAwardInfos;
        }
    }


    //主菜单能量按钮变关闭显示
    public bool IsFullEnergy
    {
        get
        {
            // Ten is the same cap RecoveryEnergy fills up to; energy above ten, reachable through
            // AddEnergy, also counts as full.
            if (Energy >= 10)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 是否已经Vip
    /// </summary>
    public bool IsVip
    {
        get
        {
            // Set by ActivateVip and reset to false by CreateClub.
            return _jsonSaveData.IsVip;
        }
    }


    /// <summary>
    /// 是否已经购买了僵拳，同时在主菜单僵拳弹窗中使用
    /// </summary>
    public int IsHasBuyZombieBag
    {
        get
        {
            // Stored in PlayerPrefs under its own key rather than in the JSON save, so neither
            // FirstCreateSaveData nor CreateClub touches it; it reads 0 until SetHasBuyZombiie
            // writes 1.
            return PlayerPrefs.GetInt("IsHasZombie", 0);
        }
    }

    public void SetHasBuyZombiie()
    {
        // PlayerPrefs.Save writes the flag now instead of waiting for application quit.
        PlayerPrefs.SetInt("IsHasZombie", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 是否已购买超级礼包
    /// </summary>
    public bool HasSuperPackageOrNoAdv
    {
        get
        {
            // Set by NoAdv, directly or through BuySuperPackage, and reset to false by CreateClub.
            return _jsonSaveData.HasSuperPackageOrNoAdv;
        }
    }

    /// <summary>
    /// 奖励加倍次数
    /// </summary>
    public void AddRewardDoubleTime()
    {
        // Changes only the in-memory save; the count reaches disk with the next Save from any
        // method, and the same holds for the reset below.
        _jsonSaveData.RewardDoubleTime++;
    }
    /// <summary>
    /// 重置加倍次数
    /// </summary>
    public void ResetRewardDoubleTime()
    {
        _jsonSaveData.RewardDoubleTime = 0;
    }
    /// <summary>
    /// 奖励加倍次数读取,尽量使用条件测试属性
    /// </summary>
    public int RewardDoubleTime
    {
        get
        {
            // Reset only by ResetRewardDoubleTime; the matching day is kept separately in the
            // RewardDouble record fields.
            return _jsonSaveData.RewardDoubleTime;
        }
    }
    /// <summary>
    /// 记录存活时间,连续胜利3次会置为0
    /// </summary>
    public void AddAlieveTime()
    {
        // Read, increment and write back in PlayerPrefs, then flush; like the zombie flag, this
        // counter sits outside the JSON save.
        int t = PlayerPrefs.GetInt("AlieveTime", 0);
        t += 1;
        PlayerPrefs.SetInt("AlieveTime", t);
        PlayerPrefs.Save();
    }    /// <summary>
         /// 读取存活时间
         /// </summary>
    public int AlieveTime
    {
        get
        {
            return PlayerPrefs.GetInt("AlieveTime", 0);
        }
    }
    /// <summary>
    /// 重置存活时间
    /// </summary>
    public void ReseAlieveTime()
    {
        // Puts the PlayerPrefs counter back to 0 and flushes it at once.
        PlayerPrefs.SetInt("AlieveTime", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 上次播放VIP评价的记录日期
    /// </summary>
    public DateTime LastDayVipShowRecordDate
    {
        get
        {
            // Each Last...Date getter rebuilds a DateTime from three stored integers; fields set
            // from DateTime.MinValue give 1 January of year 1, so the matching same-day check
            // stays false until its Refresh method stores today's date.
            return new DateTime(_jsonSaveData.DayVipShowRecordYear, _jsonSaveData.DayVipShowRecordMonth, _jsonSaveData.DayVipShowRecordDay);
        }
    }

    /// <summary>
    /// 上次播放俱乐部等级礼包广告的记录日期
    /// </summary>
    public DateTime LastDayAwardRecordDate
    {
        get
        {
            // This record and the VIP one start at the creation day in FirstCreateSaveData and
            // CreateClub, so both of their same-day checks are already true on that day.
            return new DateTime(_jsonSaveData.DayAwardRecordYear, _jsonSaveData.DayAwardRecordMonth, _jsonSaveData.DayAwardRecordDay);
        }
    }

    /// <summary>
    /// 上次视频广告奖励金币日期
    /// </summary>
    public DateTime LastVideoAdAwardMoneyRecordDate
    {
        get
        {
            return new DateTime(_jsonSaveData.VideoAdAwardMoneyRecordYear, _jsonSaveData.VideoAdAwardMoneyRecordMonth, _jsonSaveData.VideoAdAwardMoneyRecordDay);
        }
    }

    /// <summary>
    /// 上次视频广告购买能量日期
    /// </summary>
    public DateTime LastVideoAdAwardEnergyRecordDate
    {
        get
        {
            return new DateTime(_jsonSaveData.VideoAdAwardEnergyRecordYear, _jsonSaveData.VideoAdAwardEnergyRecordMonth, _jsonSaveData.VideoAdAwardEnergyRecordDay);
        }
    }

    /// <summary>
    /// 上次倍数日期检测
    /// </summary>
    public DateTime LastRewardDoubleDate
    {
        get
        {
            return new DateTime(_jsonSaveData.RewardDoubleRecordYear, _jsonSaveData.RewardDoubleRecordMonth, _jsonSaveData.RewardDoubleRecordDay);
        }
    }

    /// <summary>
    /// 上次存活日期记录日期
    /// </summary>
    public DateTime LastAlieveDayDate
    {
        get
        {
            return new DateTime(_jsonSaveData.RewardAlieveDayYear, _jsonSaveData.RewardAlieveDayMonth, _jsonSaveData.RewardAlieveDayDay);
        }
    }

    /// <summary>
    /// 上次退出俱乐部等级页面插屏展示的日期
    /// </summary>
    public DateTime LastShowIntCloseClub
    {
        get
        {
            return new DateTime(_jsonSaveData.CloseClubInfoRecordYear, _jsonSaveData.CloseClubInfoRecordMonth, _jsonSaveData.CloseClubInfoRecordDay);
        }
    }

    /// <summary>
    /// 判断上次记录VIP是否为同一天
    /// </summary>
    public bool IsSameDayVipShowDay
    {
        get
        {
            // Compares year, month and day against the local clock and ignores the time of day, so
            // a record from earlier the same calendar day gives true and one from the previous day
            // gives false, even if only minutes apart.
            if (LastDayVipShowRecordDate.Year == DateTime.Now.Year)
                if (LastDayVipShowRecordDate.Month == DateTime.Now.Month)
                {
                    if (LastDayVipShowRecordDate.Day == DateTime.Now.Day)
                    {
                        return true;
                    }
                }
            return false;
        }
    }

    /// <summary>
    /// 判断上次记录俱乐部等级礼包是否为同一天
    /// </summary>
    public bool IsSameDayAwardDay
    {
        get
        {
            if (LastDayAwardRecordDate.Year == DateTime.Now.Year)
                if (LastDayAwardRecordDate.Month == DateTime.Now.Month)
                {
                    if (LastDayAwardRecordDate.Day == DateTime.Now.Day)
                    {
                        return true;
                    }
                }
            return false;
        }
    }

    /// <summary>
    /// 判断上次视频广告奖励金币是否为同一天
    /// </summary>
    public bool IsSameDayVideoAdAwardMoney
    {
        get
        {
            // The money video record starts at DateTime.MinValue, so this stays false until
            // RefreshVideoAdAwardMoneyRecordTime stores today.
            if (LastVideoAdAwardMoneyRecordDate.Year == DateTime.Now.Year)
            {
                if (LastVideoAdAwardMoneyRecordDate.Month == DateTime.Now.Month)
                {
                    if (LastVideoAdAwardMoneyRecordDate.Day == DateTime.Now.Day)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 上次视频广告购买能量是否为同一天
    /// </summary>
    public bool IsSameDayVideoAdAwardEnergy
    {
        get
        {
            if (LastVideoAdAwardEnergyRecordDate.Year == DateTime.Now.Year)
            {
                if (LastVideoAdAwardEnergyRecordDate.Month == DateTime.Now.Month)
                {
                    if (LastVideoAdAwardEnergyRecordDate.Day == DateTime.Now.Day)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 上次倍数日期检测是否为同一天
    /// </summary>
    public bool IsSameDayRewardDouble
    {
        get
        {
            if (LastRewardDoubleDate.Year == DateTime.Now.Year)
            {
                if (LastRewardDoubleDate.Month == DateTime.Now.Month)
                {
                    if (LastRewardDoubleDate.Day == DateTime.Now.Day)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 上次存活日期记录日期
    /// </summary>
    public bool IsSameAlieveDayTime
    {
        get
        {
            // Pairs with RefreshAlieveRecordTime and tracks only the day of the last record,
            // separate from the AlieveTime counter held in PlayerPrefs.
            if (LastAlieveDayDate.Year == DateTime.Now.Year)
            {
                if (LastAlieveDayDate.Month == DateTime.Now.Month)
                {
                    if (LastAlieveDayDate.Day == DateTime.Now.Day)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 上次退出俱乐部信息页插屏记录检测是否为同一天
    /// </summary>
    public bool IsSameDayCloseClubInfo
    {
        get
        {
            if (LastShowIntCloseClub.Year == DateTime.Now.Year)
            {
                if (LastShowIntCloseClub.Month == DateTime.Now.Month)
                {
                    if (LastShowIntCloseClub.Day == DateTime.Now.Day)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
    #endregion

    #region «Method»

    /// <summary>
    /// Subscriptions come first so the handlers are in place before anything later raises the
    /// events; then whether the save file exists decides between loading it and building a new one.
    /// </summary>
    private void Init()
    {
        EventSubion();  //事件预定处理
        // Only existence is checked, so a file that exists goes to Read whatever its contents.
        if (File.Exists(PATH_SAVE))
        {
            Read();
        }
        else
        {
            FirstCreateSaveData();
        }
    }

    private void EventSubion()
    {
        // Each handler is added once per instance, because Init is called only when the singleton
        // is created.
        OnRefreshHighestRankEvent += RefreshRankScoreAwardState;
        OnCulbLvChangeEvent += RefreshAllBoxerUnlockState;
        OnCulbLvChangeEvent += RefreshAllGloveUnlockState;
        OnCulbLvChangeEvent += RefreshAllShortUnlockState;
    }

    /// <summary>
    /// 调用刷新最高排位分事件
    /// </summary>
    public void InvokeOnRefreshHighestRankEvent()
    {
        if (OnRefreshHighestRankEvent != null)
        {
            OnRefreshHighestRankEvent();
        }
    }
    /// <summary>
    /// 调用刷新俱乐部等级事件
    /// </summary>
    public void InvokeOnCulbLvChangeEvent()
    {
        if (OnCulbLvChangeEvent != null)
        {
            OnCulbLvChangeEvent();
        }
    }

    /// <summary>
    /// 首次创建存档数据
    /// </summary>
    private void FirstCreateSaveData()
    {
        // Builds a complete default save in memory and fills every list from the ContentManager
        // tables, writing to disk only at the end; an exception before Save leaves no file, so the
        // next start tries first creation again.
        _jsonSaveData = new JsonSaveData();

        _jsonSaveData.IsCreateClub = false;
        _jsonSaveData.ClubName = String.Empty;
        _jsonSaveData.ClubColorPath = String.Empty;
        _jsonSaveData.ClubLogoIconPath = String.Empty;
        _jsonSaveData.ClubLv = 1;
        _jsonSaveData.ClubExp = 0;
        // Starts at 0 so the scan over the club experience table below can raise it to the highest
        // Level; an empty table leaves it at 0.
        _jsonSaveData.MaxClubLv = 0;
        // 600 is also the value CreateClub resets the score to, and the highest rank score starts
        // equal to it.
        _jsonSaveData.ClubScore = 600;
        _jsonSaveData.HighestRankScore = _jsonSaveData.ClubScore;
        _jsonSaveData.CurBoxerId = (int)UtilsTools.BoxerIdGlobal.LINUXTOF2;
        _jsonSaveData.CurEnemyBoxerId = (int)UtilsTools.BoxerIdGlobal.LINUXTOF2;
        _jsonSaveData.IsVip = false;
        _jsonSaveData.IsBuyMobieBag = false;
        _jsonSaveData.HasSuperPackageOrNoAdv = false;
        _jsonSaveData.ShowOnePopUpDialog = false;
        _jsonSaveData.ShowInterstitialOneTimePerDay = false;
        // The VIP and level-award records start at today, while the other daily records start at
        // DateTime.MinValue so their same-day checks are false at first.
        _jsonSaveData.DayVipShowRecordYear = DateTime.Now.Year;
        _jsonSaveData.DayVipShowRecordMonth = DateTime.Now.Month;
        _jsonSaveData.DayVipShowRecordDay = DateTime.Now.Day;
        _jsonSaveData.DayAwardRecordYear = DateTime.Now.Year;
        _jsonSaveData.DayAwardRecordMonth = DateTime.Now.Month;
        _jsonSaveData.DayAwardRecordDay = DateTime.Now.Day;
        _jsonSaveData.VideoAdAwardMoneyRecordYear = DateTime.MinValue.Year;
        _jsonSaveData.VideoAdAwardMoneyRecordMonth = DateTime.MinValue.Month;
        _jsonSaveData.VideoAdAwardMoneyRecordDay = DateTime.MinValue.Day;
        _jsonSaveData.VideoAdAwardEnergyRecordYear = DateTime.MinValue.Year;
        _jsonSaveData.VideoAdAwardEnergyRecordMonth = DateTime.MinValue.Month;
        _jsonSaveData.VideoAdAwardEnergyRecordDay = DateTime.MinValue.Day;
        _jsonSaveData.RewardDoubleRecordYear = DateTime.MinValue.Year;
        _jsonSaveData.RewardDoubleRecordMonth = DateTime.MinValue.Month;
        _jsonSaveData.RewardDoubleRecordDay = DateTime.MinValue.Day;
        _jsonSaveData.RewardAlieveDayYear = DateTime.MinValue.Year;
        _jsonSaveData.RewardAlieveDayMonth = DateTime.MinValue.Month;
        _jsonSaveData.RewardAlieveDayDay = DateTime.MinValue.Day;
        _jsonSaveData.CloseClubInfoRecordYear = DateTime.MinValue.Year;
        _jsonSaveData.CloseClubInfoRecordMonth = DateTime.MinValue.Month;
        _jsonSaveData.CloseClubInfoRecordDay = DateTime.MinValue.Day;

        ContentManager cm = ContentManager.Instance;
        //初始化拳手
        List<BoxerContent> boxerContentList = cm.DataToList<BoxerContent>(cm.DicBoxerContents);
        // Each boxer, glove, short, rank award and item row gets one save entry in the order
        // DataToList returns, and these arrays are what the Find methods later search, so an id
        // absent from the tables at this point can never be found later.
        _jsonSaveData.BoxerInfo = new JsonBoxerInfo[boxerContentList.Count];
        for (int b_id = 0; b_id < boxerContentList.Count; b_id++)
        {
            _jsonSaveData.BoxerInfo[b_id] = new JsonBoxerInfo(boxerContentList[b_id].Id, boxerContentList[b_id].Name, boxerContentList[b_id].CnName);
        }

        //初始化拳套
        List<GloveContent> gloveContentList = cm.DataToList<GloveContent>(cm.DicGlovesContents);
        _jsonSaveData.GlovesInfo = new JsonGloveInfo[gloveContentList.Count];
        for (int g_id = 0; g_id < gloveContentList.Count; g_id++)
        {
            _jsonSaveData.GlovesInfo[g_id] = new JsonGloveInfo(gloveContentList[g_id].Id);
        }

        //初始化短裤
        List<ShortContent> shortContentList = cm.DataToList<ShortContent>(cm.DicShortsContents);
        _jsonSaveData.ShortsInfo = new JsonShortInfo[shortContentList.Count];
        for (int s_id = 0; s_id < shortContentList.Count; s_id++)
        {
            _jsonSaveData.ShortsInfo[s_id] = new JsonShortInfo(shortContentList[s_id].Id);
        }

        //初始化最大俱乐部等级
        List<ClubExpContent> clubExpContentList = cm.DataToList<ClubExpContent>(cm.DicClubExpContents);
        // Takes the largest Level in the table rather than the number of rows; for levels 1 to 30
        // in any order, MaxClubLv ends at 30.
        for (int i = 0; i < clubExpContentList.Count; i++)
        {
            if (clubExpContentList[i].Level > _jsonSaveData.MaxClubLv)
            {
                _jsonSaveData.MaxClubLv = clubExpContentList[i].Level;
            }
        }

        //生成俱乐部表的AI俱乐部
        List<ClubContent> clubContentList = cm.DataToList<ClubContent>(cm.DicClubContents);
        List<EnemyClubCreateContent> enemyClubCreateContentList = cm.DataToList<EnemyClubCreateContent>(cm.DicEnemyClubCreateContents);
        List<JsonEnemyClubInfo> tempList = new List<JsonEnemyClubInfo>();
        // Each creation row contributes ClubNum generated clubs, each with a random level and
        // score, collected into tempList through ShareMethodTools.RandInsertToList.
        for (int i = 0; i < enemyClubCreateContentList.Count; i++)
        {
            for (int j = 0; j < enemyClubCreateContentList[i].ClubNum; j++)
            {
                // Unity's integer Random.Range excludes the upper bound, so MinScore 500 and
                // MaxScore 800 give scores from 500 to 799; the level uses MinLv and MaxLv in the
                // same way.
                int score = UnityEngine.Random.Range(enemyClubCreateContentList[i].MinScore, enemyClubCreateContentList[i].MaxScore);
                int lv = UnityEngine.Random.Range(enemyClubCreateContentList[i].MinLv, enemyClubCreateContentList[i].MaxLv);
                JsonEnemyClubInfo jsonClubTemp = new JsonEnemyClubInfo(lv, score);
                ShareMethodTools.RandInsertToList(tempList, jsonClubTemp);
            }
        }
        // One saved club per club table row, each taking the level and score of the generated
        // entry at the same index, so the creation rows must supply at least as many clubs as the
        // club table has rows.
        _jsonSaveData.EnemyClubInfo = new JsonEnemyClubInfo[clubContentList.Count];
        for (int s_id = 0; s_id < clubContentList.Count; s_id++)
        {
            _jsonSaveData.EnemyClubInfo[s_id] = new JsonEnemyClubInfo(clubContentList[s_id].Id);
            if (tempList.Count > s_id)
            {
                _jsonSaveData.EnemyClubInfo[s_id].ClubLv = tempList[s_id].ClubLv;
                _jsonSaveData.EnemyClubInfo[s_id].Score = tempList[s_id].Score;
            }
            else
            {
                // With 20 club rows and creation rows totalling 15 clubs, the loop throws at index
                // 15, before Save runs, and the exception propagates out of Init.
                throw new Exception("敌人俱乐部生成表的配置数量小于俱乐部表的数量");
            }
        }

        //初始化排位赛奖励
        List<RankScoreAwardContent> rankScoreAwardContentList = cm.DataToList<RankScoreAwardContent>(cm.DicRankScoreAwardContents);
        _jsonSaveData.RankScoreAwardInfos = new JsonRankScoreAwardInfo[rankScoreAwardContentList.Count];
        for (int r_id = 0; r_id < rankScoreAwardContentList.Count; r_id++)
        {
            _jsonSaveData.RankScoreAwardInfos[r_id] = new JsonRankScoreAwardInfo(rankScoreAwardContentList[r_id].Id);
        }

        //初始化物品信息
        List<ItemContent> itemContentList = cm.DataToList<ItemContent>(cm.DicItemContents);
        _jsonSaveData.ItemInfos = new JsonItemInfo[itemContentList.Count];
        for (int item_id = 0; item_id < itemContentList.Count; item_id++)
        {
            _jsonSaveData.ItemInfos[item_id] = new JsonItemInfo(itemContentList[item_id].Id);
        }
        AddPurchasingItem();
        // First disk write of the new save.
        Save();
    }

    /// <summary>
    /// 读取存档
    /// </summary>
    private void Read()
    {
        // Replaces the in-memory save with whatever JsonManager.ReadFromJosn returns for the file;
        // no defaults are filled in afterwards.
        _jsonSaveData = JsonManager.ReadFromJosn<JsonSaveData>(PATH_SAVE);
    }

    /// <summary>
    /// 保存存档
    /// </summary>
    public void Save()
    {
        // Writing is skipped while there is no save object, so calls made before one exists do
        // nothing.
        if (_jsonSaveData != null)
        {
            JsonManager.SaveToJson<JsonSaveData>(_jsonSaveData, PATH_SAVE);
        }
    }

    /// <summary>
    /// 添加内购物品
    /// </summary>
    private void AddPurchasingItem()
    {
    }

    /// <summary>
    /// 添加金币
    /// </summary>
    public void AddMoney(int value)
    {
        // AddMoney, AddEnergy, CutMoney and CutEnery only pick the item id, so they share the
        // event and save behaviour of Additem and CutItem.
        Additem((int)UtilsTools.ItemIdGlobal.MONEY, value);
    }

    /// <summary>
    /// 添加能量
    /// </summary>
    public void AddEnergy(int value)
    {
        Additem((int)UtilsTools.ItemIdGlobal.ENERGY, value);
    }

    /// <summary>
    /// 减少金币
    /// </summary>
    public void CutMoney(int value)
    {
        CutItem((int)UtilsTools.ItemIdGlobal.MONEY, value);
    }

    /// <summary>
    /// 减少能量
    /// </summary>
    public void CutEnery(int value)
    {
        CutItem((int)UtilsTools.ItemIdGlobal.ENERGY, value);
    }

    public void Additem(int id, int count)
    {
        // Throws for an id missing from ItemInfos before anything changes.
        JsonItemInfo info = FindJsonItemInfo(id);
        info.Count += count;
        // Only money and energy raise an event; any other item id has its count changed and saved
        // without one.
        if (id == (int)UtilsTools.ItemIdGlobal.MONEY)
        {
            if (OnMoneyRefreshEvent != null) { OnMoneyRefreshEvent(); }
        }
        else if (id == (int)UtilsTools.ItemIdGlobal.ENERGY)
        {
            if (OnEneryRefreshEvent != null) { OnEneryRefreshEvent(); }
        }
        Save();
    }

    public void CutItem(int id, int count)
    {
        JsonItemInfo info = FindJsonItemInfo(id);
        // No floor is applied here, so subtracting 50 from a count of 30 stores -20.
        info.Count -= count;
        if (id == (int)UtilsTools.ItemIdGlobal.MONEY)
        {
            if (OnMoneyRefreshEvent != null) { OnMoneyRefreshEvent(); }
        }
        else if (id == (int)UtilsTools.ItemIdGlobal.ENERGY)
        {
            if (OnEneryRefreshEvent != null) { OnEneryRefreshEvent(); }
        }
        Save();
    }

    /// <summary>
    /// 激活Vip
    /// </summary>
    public void ActivateVip()
    {
        // The flag is set before the boxer loop, so the Save inside the first OwnBoxer call writes
        // it to disk along with that boxer's ownership.
        _jsonSaveData.IsVip = true;
        //解锁vip专属拳手
        for (int i = 0; i < GameConfig.VIP_BOXER_ACTIVATE_ID.Length; i++)
        {
            OwnBoxer(GameConfig.VIP_BOXER_ACTIVATE_ID[i]);
        }

        if (OnVipActivateEvent != null)
        {
            OnVipActivateEvent();
        }
        // The main menu shows the VIP state after the event subscribers have run.
        BaseDialog<MainMenuDialog>.Instance.ShowVip();
    }

    /// <summary>
    /// 激活僵拳
    /// </summary>
    public void ActiivateZombie()
    {
        // Goes through Instance, which returns this same component, to write the PlayerPrefs flag;
        // the boxer, glove and short ownership calls then each save the JSON file separately.
        SaveDataManager.Instance.SetHasBuyZombiie();
        OwnBoxer((int)UtilsTools.BoxerIdGlobal.ZOMBIE_M);
        OwnGlove(1006);
        OwnShort(1006);
        BaseDialog<MainMenuDialog>.Instance.ShowZombie();
        // Called last, after the flag and all three ownership changes are in place.
        BaseDialog<ZombieDialog>.Instance.RefreshZombieBtnState();
    }

    /// <summary>
    /// 购买禮包
    /// </summary>
    public void BuySuperPackage()
    {
        // NoAdv sets the package flag without saving; the AddEnergy call that follows saves, which
        // persists the flag together with the new energy.
        NoAdv();
        SaveDataManager.Instance.AddEnergy(10);
        SaveDataManager.Instance.AddMoney(10000);
    }

    /// <summary>
    /// 购买去除广告
    /// </summary>
    public void NoAdv()
    {
        // The event fires before HasSuperPackageOrNoAdv is set, so handlers that read that flag
        // still see its old value.
        if (OnVipActivateEvent != null)
        {
            OnVipActivateEvent();
        }

        // Not saved here; it reaches disk with the next Save from any method.
        _jsonSaveData.HasSuperPackageOrNoAdv = true;
        BaseDialog<SuperPackageOrAdvDialog>.Instance.PlayAnimOut();
        BaseDialog<MainMenuDialog>.Instance.HideNoAdvIcon();
    }

    /// <summary>
    /// 是否显示单次弹窗
    /// </summary>
    public bool ShowOnePopUpDialog
    {
        get
        {
            return _jsonSaveData.ShowOnePopUpDialog;
        }
        // The setter does not save.
        set
        {
            _jsonSaveData.ShowOnePopUpDialog = value;
        }
    }

    /// <summary>
    /// 每天是否显示过插屏
    /// </summary>
    public void SetShowInterstitialOneTimePerDay()
    {
        // Sets the flag only; within this class only first creation sets it back to false, and it
        // reaches disk with the next Save.
        _jsonSaveData.ShowInterstitialOneTimePerDay = true;
    }

    /// <summary>
    /// 每天是否显示过插屏
    /// </summary>
    public bool GetShowInterstitialOneTimePerDay
    {
        get
        {
            return _jsonSaveData.ShowInterstitialOneTimePerDay;
        }
    }

    /// <summary>
    /// 恢复能量
    /// </summary>
    public void RecoveryEnergy(int value)
    {
        // Energy is capped at 10 on this path: from 7, a value of 5 adds 3 and a value of 2 adds
        // 2; at 10 or more nothing changes and no event fires.
        if (Energy >= 10)
        {
            return;
        }

        int tempEnergy = value + Energy;
        if (tempEnergy > 10)
        {
            Additem((int)UtilsTools.ItemIdGlobal.ENERGY, 10 - Energy);
        }
        else
        {
            Additem((int)UtilsTools.ItemIdGlobal.ENERGY, value);
        }
    }

    /// <summary>
    /// 查找拳手信息
    /// </summary>
    public JsonBoxerInfo FindJsonBoxerInfo(int boxerId)
    {
        // The Find methods all search their saved array linearly by id and throw with the id in
        // the message when nothing matches, so they never return null.
        for (int i = 0; i < _jsonSaveData.BoxerInfo.Length; i++)
        {
            if (_jsonSaveData.BoxerInfo[i].BoxerId == boxerId)
            {
                return _jsonSaveData.BoxerInfo[i];
            }
        }
        throw new Exception("存档没有找到拳手信息！Id:" + boxerId);
    }

    /// <summary>
    /// 查找拳套信息
    /// </summary>
    public JsonGloveInfo FindJsonGloveInfo(int gloveId)
    {
        for (int i = 0; i < _jsonSaveData.GlovesInfo.Length; i++)
        {
            if (_jsonSaveData.GlovesInfo[i].GloveId == gloveId)
            {
                return _jsonSaveData.GlovesInfo[i];
            }
        }
        throw new Exception("存档没有找到拳套信息！Id:" + gloveId);
    }

    /// <summary>
    /// 查找短裤信息
    /// </summary>
    public JsonShortInfo FindJsonShortInfo(int shortId)
    {
        for (int i = 0; i < _jsonSaveData.ShortsInfo.Length; i++)
        {
            if (_jsonSaveData.ShortsInfo[i].ShortId == shortId)
            {
                return _jsonSaveData.ShortsInfo[i];
            }
        }
        throw new Exception("存档没有找到短裤信息！Id:" + shortId);
    }

    /// <summary>
    /// 查找俱乐部信息
    /// </summary>
    public JsonEnemyClubInfo FindJsonEnemyClubInfo(int enemyClubId)
    {
        for (int i = 0; i < _jsonSaveData.EnemyClubInfo.Length; i++)
        {
            if (_jsonSaveData.EnemyClubInfo[i].ClubId == enemyClubId)
            {
                return _jsonSaveData.EnemyClubInfo[i];
            }
        }
        throw new Exception("存档没有找到AI俱乐部信息！Id:" + enemyClubId);
    }

    /// <summary>
    /// 查找俱乐部经验配置
    /// </summary>
    public ClubExpContent FindClubExpContent(int clubLv)
    {
        // DataToList is called on every lookup, and the match is by Level value rather than by
        // position.
        List<ClubExpContent> list = ContentManager.Instance.DataToList(ContentManager.Instance.DicClubExpContents);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Level == clubLv)
            {
                return list[i];
            }
        }
        throw new Exception("查无等级为：" + clubLv + "的俱乐部经验数据ClubExpContent");
    }

    /// <summary>
    /// 获取俱乐部升级所需经验
    /// </summary>
    public int GetClubUpLvExp(int lv)
    {
        // Throws through FindClubExpContent for a level absent from the table, which includes any
        // level above the table's highest row.
        return FindClubExpContent(lv).UpLvExp;
    }

    /// <summary>
    /// 获取拳手胜负场数
    /// </summary>
    /// <param name="winCount"></param>
    /// <param name="totalCount"></param>
    public void GetClubWinAndTotalCount(out int winCount, out int totalCount)
    {
        // Gives the same totals as TotalWinCount and TotalCompetitionCount, gathered in one pass
        // over all boxers.
        int curWinCount = 0;
        int curTotalCount = 0;
        for (int i = 0; i < _jsonSaveData.BoxerInfo.Length; i++)
        {
            curWinCount += _jsonSaveData.BoxerInfo[i].WinCount;
            curTotalCount += _jsonSaveData.BoxerInfo[i].TotalCount;
        }
        winCount = curWinCount;
        totalCount = curTotalCount;
    }

    /// <summary>
    /// 查找物品信息
    /// </summary>
    /// <param name="ItemId"></param>
    /// <returns></returns>
    public JsonItemInfo FindJsonItemInfo(int ItemId)
    {
        for (int i = 0; i < _jsonSaveData.ItemInfos.Length; i++)
        {
            if (_jsonSaveData.ItemInfos[i].ItemId == ItemId)
            {
                return _jsonSaveData.ItemInfos[i];
            }
        }
        throw new Exception("存档没有找到物品信息！Id:" + ItemId);
    }

    /// <summary>
    /// 查找排位赛奖励信息
    /// </summary>
    /// <param name="rankAwardId"></param>
    /// <returns></returns>
    public JsonRankScoreAwardInfo FindJsonRankScoreAwardInfo(int rankAwardId)
    {
        for (int i = 0; i < _jsonSaveData.RankScoreAwardInfos.Length; i++)
        {
            if (_jsonSaveData.RankScoreAwardInfos[i].RankScoreAwardId == rankAwardId)
            {
                return _jsonSaveData.RankScoreAwardInfos[i];
            }
        }
        throw new Exception("存档没有找到排位奖励信息！Id:" + rankAwardId);
    }

    /// <summary>
    /// 购买拳手
    /// </summary>
    public void BuyBoxer(int boxerId, int costMoney)
    {
        // Money is taken through CutMoney only when the balance covers the cost, which raises the
        // money event and saves; OwnBoxer then records ownership and saves again.
        if (Money >= costMoney)
        {
            CutMoney(costMoney);
        }
        OwnBoxer(boxerId);
    }

    /// <summary>
    /// 购买短裤
    /// </summary>
    public void BuyShort(int shortId, int costMoney)
    {
        // Same flow as BuyBoxer, applied to a short.
        if (Money >= costMoney)
        {
            CutMoney(costMoney);
        }
        OwnShort(shortId);
    }

    /// <summary>
    /// 购买拳套
    /// </summary>
    public void BuyGlove(int gloveId, int costMoney)
    {
        if (Money >= costMoney)
        {
            CutMoney(costMoney);
        }
        OwnGlove(gloveId);
    }

    /// <summary>
    /// 拥有拳手
    /// </summary>
    public void OwnBoxer(int boxerId)
    {
        // Ownership and unlock are separate flags; this sets only IsOwn, and the refresh methods
        // skip owned entries.
        JsonBoxerInfo jsonBoxerInfo = FindJsonBoxerInfo(boxerId);
        jsonBoxerInfo.IsOwn = true;
        Save();
    }

    /// <summary>
    /// 拥有拳套
    /// </summary>
    public void OwnGlove(int gloveId)
    {
        JsonGloveInfo jsonGloveInfo = FindJsonGloveInfo(gloveId);
        jsonGloveInfo.IsOwn = true;
        Save();

    }

    /// <summary>
    /// 拥有短裤
    /// </summary>
    public void OwnShort(int shortId)
    {
        JsonShortInfo jsonShortInfo = FindJsonShortInfo(shortId);
        jsonShortInfo.IsOwn = true;
        Save();
    }

    /// <summary>
    /// 刷新所有拳手解锁状态
    /// </summary>
    public void RefreshAllBoxerUnlockState()
    {
        // Entries already owned or unlocked are skipped, so an unlock set once is never cleared by
        // this method; the rest are checked against their table row.
        for (int i = 0; i < BoxersInfo.Length; i++)
        {
            if (BoxersInfo[i].IsOwn)
            {
                continue;
            }

            if (BoxersInfo[i].IsUnlock)
            {
                continue;
            }

            // The unlock rule comes from the boxer table row found by the saved id.
            BoxerContent content = ContentManager.Instance.FindContent<BoxerContent>((int)BoxersInfo[i].BoxerId, ContentManager.Instance.DicBoxerContents);
            switch (content.UnlockCondition)
            {
                case UnlockCondition.UnLock:
                    BoxersInfo[i].IsUnlock = true;
                    break;
                // Level rule: with UnlockParam 5, a club at level 4 leaves IsUnlock false, and the
                // first refresh after reaching level 5 sets it true. Conditions other than these
                // two cases leave the entry unchanged.
                case UnlockCondition.ClubLv:
                    BoxersInfo[i].IsUnlock = CurClubLv >= content.UnlockParam ? true : false;
                    break;
            }
        }

        // Saves even when nothing changed; when OnCulbLvChangeEvent fires, this is the first of
        // three saves in a row, one per refresh method.
        Save();
    }

    /// <summary>
    /// 刷新所有拳套解锁状态
    /// </summary>
    public void RefreshAllGloveUnlockState()
    {
        // Same skip-and-check rule as the boxer refresh, against the glove table.
        for (int i = 0; i < GloveInfos.Length; i++)
        {
            if (GloveInfos[i].IsOwn)
            {
                continue;
            }

            if (GloveInfos[i].IsUnlock)
            {
                continue;
            }

            GloveContent content = ContentManager.Instance.FindContent<GloveContent>((int)GloveInfos[i].GloveId, ContentManager.Instance.DicGlovesContents);
            switch (content.UnlockCondition)
            {
                case UnlockCondition.UnLock:
                    GloveInfos[i].IsUnlock = true;
                    break;
                case UnlockCondition.ClubLv:
                    GloveInfos[i].IsUnlock = CurClubLv >= content.UnlockParam ? true : false;
                    break;
            }
        }

        Save();
    }

    /// <summary>
    /// 刷新所有短裤解锁状态
    /// </summary>
    public void RefreshAllShortUnlockState()
    {
        // Same rule again, against the short table.
        for (int i = 0; i < ShortInfos.Length; i++)
        {
            if (ShortInfos[i].IsOwn)
            {
                continue;
            }

            if (ShortInfos[i].IsUnlock)
            {
                continue;
            }

            ShortContent content = ContentManager.Instance.FindContent<ShortContent>((int)ShortInfos[i].ShortId, ContentManager.Instance.DicShortsContents);
            switch (content.UnlockCondition)
            {
                case UnlockCondition.UnLock:
                    ShortInfos[i].IsUnlock = true;
                    break;
                case UnlockCondition.ClubLv:
                    ShortInfos[i].IsUnlock = CurClubLv >= content.UnlockParam ? true : false;
                    break;
            }
        }

        Save();
    }

    /// <summary>
    /// 解锁拳手
    /// </summary>
    public void UnlockBoxer(int boxerId)
    {
        // Sets IsUnlock directly without consulting the table condition, then saves.
        JsonBoxerInfo jsonBoxerInfo = FindJsonBoxerInfo(boxerId);
        jsonBoxerInfo.IsUnlock = true;
        Save();
    }

    /// <summary>
    /// 解锁拳套
    /// </summary>
    public void UnlockGlove(int gloveId)
    {
        JsonGloveInfo jsonGloveInfo = FindJsonGloveInfo(gloveId);
        jsonGloveInfo.IsUnlock = true;
        Save();
    }

    /// <summary>
    /// 解锁短裤
    /// </summary>
    public void UnlockShort(int shortId)
    {
        JsonShortInfo jsonShortInfo = FindJsonShortInfo(shortId);
        jsonShortInfo.IsUnlock = true;
        Save();
    }

    /// <summary>
    /// 设置当前拳手
    /// </summary>
    public void SetCurBoxer(int boxerId)
    {
        // Stores the id without checking it exists; CurBoxerInfo and the boxer name getters throw
        // later if it does not.
        _jsonSaveData.CurBoxerId = boxerId;
        Save();
    }

    /// <summary>
    /// 拳手装备拳套
    /// </summary>
    /// <param name="boxerId"></param>
    /// <param name="gloveId"></param>
    public void SetGlove(int boxerId, int gloveId)
    {
        JsonBoxerInfo jsonBoxerInfo = FindJsonBoxerInfo(boxerId);
        jsonBoxerInfo.GloveId = gloveId;
        Save();
    }

    /// <summary>
    /// 当前拳手装备拳套
    /// </summary>
    /// <param name="gloveId"></param>
    public void SetGloveForCurBoxer(int gloveId)
    {
        // Routes to SetGlove with the current boxer id, so an unknown CurBoxerId throws from
        // FindJsonBoxerInfo.
        this.SetGlove(CurBoxerId, gloveId);
    }

    /// <summary>
    /// 拳手装备短裤
    /// </summary>
    /// <param name="boxerId"></param>
    /// <param name="shortId"></param>
    public void SetShort(int boxerId, int shortId)
    {
        JsonBoxerInfo jsonBoxerInfo = FindJsonBoxerInfo(boxerId);
        jsonBoxerInfo.ShortId = shortId;
        Save();
    }

    /// <summary>
    /// 当前拳手装备短裤
    /// </summary>
    /// <param name="shortId"></param>
    public void SetShortForCurBoxer(int shortId)
    {
        this.SetShort(CurBoxerId, shortId);
    }

    /// <summary>
    ///  刷新排位赛奖励状态
    /// </summary>
    public void RefreshRankScoreAwardState()
    {
        //跳过已领取和已可领取的奖励
        for (int i = 0; i < _jsonSaveData.RankScoreAwardInfos.Length; i++)
        {
            // Claimed or already claimable awards are skipped, so IsCanGet only moves from false
            // to true here; this method does not save, and the callers of UpdateHighestRankScore
            // save afterwards.
            if (_jsonSaveData.RankScoreAwardInfos[i].HaveGet)
            {
                continue;
            }

            if (_jsonSaveData.RankScoreAwardInfos[i].IsCanGet)
            {
                continue;
            }

            RankScoreAwardContent content = ContentManager.Instance.FindContent<RankScoreAwardContent>((int)_jsonSaveData.RankScoreAwardInfos[i].RankScoreAwardId, ContentManager.Instance.DicRankScoreAwardContents);
            // Compares against the highest score ever reached, not the current one: with
            // HighestRankScore 900 and award thresholds 800 and 1000, only the 800 award becomes
            // claimable, and it stays claimable if the score later drops.
            if (HighestRankScore >= content.RankScore)
            {
                _jsonSaveData.RankScoreAwardInfos[i].IsCanGet = true;
            }
        }
    }

    /// <summary>
    /// 领取排位赛奖励
    /// </summary>
    public void GetRankScoreAward(int rankAwardId)
    {
        // Both flags are checked before any reward is handed out, so once HaveGet is set a repeat
        // call for the same id returns without effect.
        JsonRankScoreAwardInfo jsonRankScoreAwardInfo = FindJsonRankScoreAwardInfo(rankAwardId);
        if (!jsonRankScoreAwardInfo.IsCanGet)
        {
            return;
        }
        if (jsonRankScoreAwardInfo.HaveGet)
        {
            return;
        }

        // Each listed award id goes to UtilsTools.GetAwrad in order; HaveGet is set and saved only
        // after the loop, so an exception inside GetAwrad leaves the award unclaimed.
        RankScoreAwardContent content = ContentManager.Instance.FindContent<RankScoreAwardContent>(rankAwardId, ContentManager.Instance.DicRankScoreAwardContents);
        //发放奖励
        for (int i = 0; i < content.ListAwardId.Count; i++)
        {
            UtilsTools.GetAwrad(content.ListAwardId[i]);
        }

        jsonRankScoreAwardInfo.HaveGet = true;
        Save();
    }

    #region 俱乐部经验方法
    /// <summary>
    /// 创建一个新的俱乐部
    /// </summary>
    /// <param name="clubName"></param>
    public void CreateClub(string clubName, string logoIcon, string colorIcon, int boxerId)
    {
        // The level is set to 1 and the change event fired before the other fields, so the unlock
        // refresh runs against level 1 and each handler saves at that point.
        _jsonSaveData.ClubLv = 1;
        InvokeOnCulbLvChangeEvent(); //刷新解锁状态
        _jsonSaveData.ClubExp = 0;
        _jsonSaveData.ClubScore = 600;
        _jsonSaveData.ClubName = clubName;
        _jsonSaveData.ClubLogoIconPath = logoIcon;
        _jsonSaveData.ClubColorPath = colorIcon;
        // These add to whatever money and energy the save already holds, each raising its event
        // and saving.
        AddMoney(300);
        AddEnergy(10);
        OwnBoxer(boxerId);
        OwnGlove((int)UtilsTools.GloveIdGlobal.NEWBOXER);
        OwnShort((int)UtilsTools.ShortIdGlobal.NEWBOXER);
        _jsonSaveData.CurBoxerId = boxerId;
        _jsonSaveData.IsCreateClub = true;
        // Runs after the score is reset to 600, so it raises the stored highest score only if that
        // is below 600.
        UpdateHighestRankScore();
        // The flags and daily records below are reset to the same values FirstCreateSaveData uses.
        _jsonSaveData.IsVip = false;
        _jsonSaveData.IsBuyMobieBag = false;
        _jsonSaveData.HasSuperPackageOrNoAdv = false;
        _jsonSaveData.DayVipShowRecordYear = DateTime.Now.Year;
        _jsonSaveData.DayVipShowRecordMonth = DateTime.Now.Month;
        _jsonSaveData.DayVipShowRecordDay = DateTime.Now.Day;
        _jsonSaveData.DayAwardRecordYear = DateTime.Now.Year;
        _jsonSaveData.DayAwardRecordMonth = DateTime.Now.Month;
        _jsonSaveData.DayAwardRecordDay = DateTime.Now.Day;
        _jsonSaveData.VideoAdAwardMoneyRecordYear = DateTime.MinValue.Year;
        _jsonSaveData.VideoAdAwardMoneyRecordMonth = DateTime.MinValue.Month;
        _jsonSaveData.VideoAdAwardMoneyRecordDay = DateTime.MinValue.Day;
        _jsonSaveData.VideoAdAwardEnergyRecordYear = DateTime.MinValue.Year;
        _jsonSaveData.VideoAdAwardEnergyRecordMonth = DateTime.MinValue.Month;
        _jsonSaveData.VideoAdAwardEnergyRecordDay = DateTime.MinValue.Day;
        _jsonSaveData.RewardDoubleRecordYear = DateTime.MinValue.Year;
        _jsonSaveData.RewardDoubleRecordMonth = DateTime.MinValue.Month;
        _jsonSaveData.RewardDoubleRecordDay = DateTime.MinValue.Day;
        _jsonSaveData.RewardAlieveDayYear = DateTime.MinValue.Year;
        _jsonSaveData.RewardAlieveDayMonth = DateTime.MinValue.Month;
        _jsonSaveData.RewardAlieveDayDay = DateTime.MinValue.Day;
        _jsonSaveData.CloseClubInfoRecordYear = DateTime.MinValue.Year;
        _jsonSaveData.CloseClubInfoRecordMonth = DateTime.MinValue.Month;
        _jsonSaveData.CloseClubInfoRecordDay = DateTime.MinValue.Day;
        Save();

    }

    /// <summary>
    /// 刷新历史最高排位分
    /// </summary>
    public void UpdateHighestRankScore()
    {
        // Strictly greater, so an equal score fires nothing; raising the highest score fires
        // OnRefreshHighestRankEvent, which recomputes claimable rank awards, and nothing is saved
        // here.
        if (_jsonSaveData.HighestRankScore < CurClubScore)
        {
            _jsonSaveData.HighestRankScore = CurClubScore;
            InvokeOnRefreshHighestRankEvent();
        }
    }

    /// <summary>
    /// 一切都在此，随机一个新的敌人
    /// </summary>
    public void RandomNewEnemy(bool useForGuide=false)
    {
        // Returns quietly when there is no save; otherwise it rolls a name, boxer, glove, short
        // and club, then the AI and stats, writing each straight into the save without calling
        // Save.
        if (_jsonSaveData == null)
        {
            return;
        }
        //随机名字
        ContentManager cm = ContentManager.Instance;
        List<EnemyNameContent> nameList = cm.DataToList<EnemyNameContent>(cm.DicEnemyNameContents);
        if (nameList.Count== 0)
        {
            throw new Exception("敌人名称表“EnemyName”中数据为空！");
        }
        // Integer Random.Range excludes its upper bound, so 0 to Count gives a valid index; the
        // emptiness checks turn an empty table into a clear exception instead of an index error.
        int rName = UnityEngine.Random.Range(0, nameList.Count);
        _jsonSaveData.EnemyName = nameList[rName].Name;

        //随机拳手
        List<BoxerContent> boxerList = cm.DataToList<BoxerContent>(cm.DicBoxerContents);
        if (boxerList.Count == 0)
        {
            throw new Exception("拳手表“Boxer”中数据为空！");
        }
        // The enemy boxer, glove and short are drawn independently and uniformly from the full
        // tables, whatever the player owns.
        int rBoxerId = UnityEngine.Random.Range(0, boxerList.Count);
        _jsonSaveData.CurEnemyBoxerId =(int)boxerList[rBoxerId].Id;

        //随机拳套
        List<GloveContent> gloveList = cm.DataToList<GloveContent>(cm.DicGlovesContents);
        if (gloveList.Count == 0)
        {
            throw new Exception("拳套表“Glove”中数据为空！");
        }
        int rGloveId = UnityEngine.Random.Range(0, gloveList.Count);
        _jsonSaveData.EnemyGloveId = gloveList[rGloveId].Id;

        //随机短裤
        List<ShortContent> shortList = cm.DataToList<ShortContent>(cm.DicShortsContents);
        if (shortList.Count == 0)
        {
            throw new Exception("短裤表“Short”中数据为空！");
        }
        int rShortId = UnityEngine.Random.Range(0, shortList.Count);
        _jsonSaveData.EnemyShortId = shortList[rShortId].Id;

        //随机俱乐部
        if (_jsonSaveData.EnemyClubInfo.Length<=0)
        {
            throw new Exception("敌人俱乐部列表为空！请检查电脑人的俱乐部是否未进行生成");
        }
        // The club is drawn from the clubs stored in the save rather than from the club table, so
        // CurEnemyClubInfo can find it afterwards.
        int rClubId = UnityEngine.Random.Range(0, _jsonSaveData.EnemyClubInfo.Length);
        _jsonSaveData.EnemyClubId = _jsonSaveData.EnemyClubInfo[rClubId].ClubId;

        //按排位分选择AI等级
        if (useForGuide)
        {
            // Guide matches use the fixed GUIDE AI and property rows, while normal matches filter
            // both tables by the player's current ClubScore.
            CreateGuideEnemyAI();
        }
        else
        {
            CreateNormalEnemyAI();
        }

        //按排位分选择四围
        if (useForGuide)
        {
            CreateGuideEnemyProperty();

        }
        else
        {
            CreateNormalEnemyProperty();
        }

    }

    /// <summary>
    /// 创建普通的Ai
    /// </summary>
    private void CreateNormalEnemyAI()
    {
        ContentManager cm = ContentManager.Instance;
        // The loop below runs backwards so removing an entry does not shift entries still waiting
        // to be checked.
        List<EnemyAiContent> aiList = cm.DataToList<EnemyAiContent>(cm.DicEnemyAiContents);
        //清理不符合条件的Ai等级
        for (int i = aiList.Count - 1; i >= 0; i--)
        {
            // Keeps rows whose range contains the score, both ends inclusive: for ClubScore 600
            // and ranges 0–499, 500–999 and 1000–1499, only the middle row remains.
            if (aiList[i].RankRangeMin > _jsonSaveData.ClubScore || _jsonSaveData.ClubScore > aiList[i].RankRangeMax)
            {
                aiList.Remove(aiList[i]);
            }
        }

        // Picks uniformly among the rows left; a score outside every range throws with the score
        // in the message.
        if (aiList.Count > 0)
        {
            //随机一个适合的Ai
            int rAiNum = UnityEngine.Random.Range(0, aiList.Count);
            _jsonSaveData.EnemyAiConfigId = aiList[rAiNum].Id;
        }
        else
        {
            throw new Exception("排位分：" + CurClubScore + "无适用的敌人AI配置！！");
        }
    }
    /// <summary>
    /// 创建引导的Ai
    /// </summary>
    private void CreateGuideEnemyAI()
    {
        EnemyAiContent content = UtilsTools.FindEnemyAiContent((int)UtilsTools.EnemyAiIdGlobal.GUIDE);
        _jsonSaveData.EnemyAiConfigId = content.Id;
    }


    /// <summary>
    /// 创建普通的属性
    /// </summary>
    private void CreateNormalEnemyProperty()
    {
        ContentManager cm = ContentManager.Instance;
        List<EnemyPropertyContenet> propertyList = cm.DataToList<EnemyPropertyContenet>(cm.DicEnemyPropertyContenets);
        for (int i = propertyList.Count - 1; i >= 0; i--)
        {
            // Same inclusive filter as the AI selection, here on the property table, so the AI row
            // and the stat row are picked independently for the same score.
            if (_jsonSaveData.ClubScore < propertyList[i].RankRangeMin || _jsonSaveData.ClubScore > propertyList[i].RankRangeMax)
            {
                propertyList.Remove(propertyList[i]);
            }
        }

        if (propertyList.Count > 0)
        {
            int rProperty = UnityEngine.Random.Range(0, propertyList.Count);
            RandomSetEnemyProperty(propertyList[rProperty]);
        }
        else
        {
            throw new Exception("排位分：" + CurClubScore + "无适用的敌人属性配置！");
        }
    }
    /// <summary>
    /// 随机四围
    /// </summary>
    /// <param name="content"></param>
    private void RandomSetEnemyProperty(EnemyPropertyContenet content)
    {
        int VitRangeMin = content.VitRangeMin;
        int VitRangeMax = content.VitRangeMax;

        int StrRanageMin = content.StrRanageMin;
        int StrRangeMax = content.StrRangeMax;

        int StaRangeMin = content.StaRangeMin;
        int StaRangeMax = content.StaRangeMax;

        int SpeRangeMin = content.SpeRangeMin;
        int SpeRangeMax = content.SpeRangeMax;

        // Each stat is drawn with integer Random.Range, which excludes the upper bound:
        // VitRangeMin 10 and VitRangeMax 20 give 10 to 19.
        _jsonSaveData.EnemyVit = UnityEngine.Random.Range(VitRangeMin, VitRangeMax);
        _jsonSaveData.EnemyStr = UnityEngine.Random.Range(StrRanageMin, StrRangeMax);
        _jsonSaveData.EnemySta = UnityEngine.Random.Range(StaRangeMin, StaRangeMax);
        _jsonSaveData.EnemySpe = UnityEngine.Random.Range(SpeRangeMin, SpeRangeMax);
    }
    /// <summary>
    /// 创建引导的属性
    /// </summary>
    private void CreateGuideEnemyProperty()
    {
        EnemyPropertyContenet content =
            UtilsTools.FindEnemyPropertyContent((int)UtilsTools.EnemyPropertyIdGlobal.GUIDE);
        // Guide stats still pass through the random roll, so they vary within the GUIDE row's
        // ranges.
        RandomSetEnemyProperty(content);
    }

    /// <summary>
    /// 比赛结算俱乐部信息
    /// </summary>
    /// <param name="isWin">赢或者输</param>
    public void CompetitionSettleClubInfo(bool isWin)
    {
        // The winner's score is always the first CalculScore argument and the winner's experience
        // gets scoreA: the player on a win, the enemy club on a loss. Both branches count a match
        // for the current boxer, but only a win counts a victory; afterwards the highest score is
        // checked, the level-change event refreshes unlocks, and the save is written once more.
        int scoreA;
        int scoreB;
        if (isWin)
        {
            LorroFenAdManager.Instance.FinishLevel(LorroFenUmengId.CurLevelId);
            //计算积分
            ClubManager.Instance.CalculScore(ref _jsonSaveData.ClubScore, ref CurEnemyClubInfo.Score, out scoreA, out scoreB);
            //计算经验
            ClubManager.Instance.AddClubExp(ref _jsonSaveData.ClubExp, ref _jsonSaveData.ClubLv, scoreA);
            // CurEnemyClubInfo is looked up by EnemyClubId on every access, so this updates the
            // club RandomNewEnemy last chose.
            ClubManager.Instance.AddClubExp(ref CurEnemyClubInfo.CurExp, ref CurEnemyClubInfo.ClubLv, scoreB);
            CurBoxerInfo.TotalCount += 1;
            CurBoxerInfo.WinCount += 1;

            //新增寻找超级礼品包时间节点
            if (PlayerPrefsTools.OpenedFirstCompetition)
            {
                // Once the first competition has been opened, a win clears the defeat count and
                // sets the super package pop-up condition; before that, the match is also reported
                // under the separate GuideCompetition level.
                PlayerDataManager.Instance.ResetDefeatNum();//胜利重置失败计数
                //设置出现条件
                PlayerDataManager.Instance.SetSuperPackagePopUpCondition();
            }
            else
            {
                LorroFenAdManager.Instance.FinishLevel("GuideCompetition");
            }
            //连胜记录
            PlayerDataManager.Instance.AddVictoryNum();

        }
        else
        {
            //比赛失败友盟打点记录
            LorroFenAdManager.Instance.FailLevel(LorroFenUmengId.CurLevelId);

            //计算积分
            ClubManager.Instance.CalculScore(ref CurEnemyClubInfo.Score, ref _jsonSaveData.ClubScore, out scoreA, out scoreB);
            //计算经验
            ClubManager.Instance.AddClubExp(ref CurEnemyClubInfo.CurExp, ref CurEnemyClubInfo.ClubLv, scoreA);
            ClubManager.Instance.AddClubExp(ref _jsonSaveData.ClubExp, ref _jsonSaveData.ClubLv, scoreB);
            // A loss raises only TotalCount, which lowers this boxer's ratio of wins to matches.
            CurBoxerInfo.TotalCount += 1;
            //新增寻找超级礼品包时间节点
            if (PlayerPrefsTools.OpenedFirstCompetition)
            {
                // After the first competition a loss adds to the defeat count; this branch makes
                // no victory-count call.
                PlayerDataManager.Instance.AddDefeatNum();
            }
            else
            {
                LorroFenAdManager.Instance.FailLevel("GuideCompetition");
            }
        }
        //检测最大排位分数据
        UpdateHighestRankScore();
        //刷新完后刷新等级
        InvokeOnCulbLvChangeEvent();
        //保存数据
        Save();
    }

    /// <summary>
    /// 模拟俱乐部比赛
    /// </summary>
    public void SimulateClubBattle()
    {
        // The saved enemy club array is handed to ClubManager, then the whole save is written.
        ClubManager.Instance.SimulateClubBattle(_jsonSaveData.EnemyClubInfo);
        Save();
    }

    /// <summary>
    /// 刷新上次便利店VIP评价时间
    /// </summary>
    public void RefreshDayShowVipRecordTime()
    {
        //再一次记录
        _jsonSaveData.DayVipShowRecordYear = DateTime.Now.Year;
        // Each Refresh...Time method stores today's year, month and day and saves, which makes its
        // matching IsSame... check true until local midnight.
        _jsonSaveData.DayVipShowRecordMonth = DateTime.Now.Month;
        _jsonSaveData.DayVipShowRecordDay = DateTime.Now.Day;
        Save();
    }

    /// <summary>
    /// 刷新上次便利店俱乐部礼弹窗显示评价时间
    /// </summary>
    public void RefreshDayAwardRecordTime()
    {
        //再一次记录
        _jsonSaveData.DayAwardRecordYear = DateTime.Now.Year;
        _jsonSaveData.DayAwardRecordMonth = DateTime.Now.Month;
        _jsonSaveData.DayAwardRecordDay = DateTime.Now.Day;
        Save();
    }

    /// <summary>
    /// 刷新金币视频广告奖励的时间
    /// </summary>
    public void RefreshVideoAdAwardMoneyRecordTime()
    {
        // Recording the money video reward date makes IsSameDayVideoAdAwardMoney true for the rest
        // of the day.
        _jsonSaveData.VideoAdAwardMoneyRecordYear = DateTime.Now.Year;
        _jsonSaveData.VideoAdAwardMoneyRecordMonth = DateTime.Now.Month;
        _jsonSaveData.VideoAdAwardMoneyRecordDay = DateTime.Now.Day;
        Save();
    }

    /// <summary>
    /// 刷新能量视频广告购买能量的时间
    /// </summary>
    public void RefreshVideoAdAwardEnergyRecordTime()
    {
        _jsonSaveData.VideoAdAwardEnergyRecordYear = DateTime.Now.Year;
        _jsonSaveData.VideoAdAwardEnergyRecordMonth = DateTime.Now.Month;
        _jsonSaveData.VideoAdAwardEnergyRecordDay = DateTime.Now.Day;
        Save();
    }

    /// <summary>
    /// 刷新加倍检测时间
    /// </summary>
    public void RefreshRewardDoubleRecordTime()
    {
        //再一次记录
        _jsonSaveData.RewardDoubleRecordYear = DateTime.Now.Year;
        _jsonSaveData.RewardDoubleRecordMonth = DateTime.Now.Month;
        _jsonSaveData.RewardDoubleRecordDay = DateTime.Now.Day;
        Save();
    }
    /// <summary>
    /// 刷新存活天数检测时间
    /// </summary>
    public void RefreshAlieveRecordTime()
    {
        //再一次记录
        _jsonSaveData.RewardAlieveDayYear = DateTime.Now.Year;
        _jsonSaveData.RewardAlieveDayMonth = DateTime.Now.Month;
        _jsonSaveData.RewardAlieveDayDay = DateTime.Now.Day;
        Save();
    }

    /// <summary>
    /// 刷新退出俱乐部信息页插屏记录
    /// </summary>
    public void RefreshCloseClubShowInt()
    {
        // Makes IsSameDayCloseClubInfo true for the rest of the day.
        _jsonSaveData.CloseClubInfoRecordYear = DateTime.Now.Year;
        _jsonSaveData.CloseClubInfoRecordMonth = DateTime.Now.Month;
        _jsonSaveData.CloseClubInfoRecordDay = DateTime.Now.Day;
        Save();
    }

    /// <summary>
    /// 解锁所有物品
    /// </summary>
    public void UnlockAllItem()
    {
        // Sets IsUnlock on every boxer, glove and short whatever their table conditions, leaves
        // IsOwn untouched, and saves once at the end.
        for (int i = 0; i < BoxersInfo.Length; i++)
        {
            BoxersInfo[i].IsUnlock = true;
        }
        for (int i = 0; i < GloveInfos.Length; i++)
        {
            GloveInfos[i].IsUnlock = true;
        }
        for (int i = 0; i < ShortInfos.Length; i++)
        {
            ShortInfos[i].IsUnlock = true;
        }
        Save();
    }
    #endregion
    #endregion
}
