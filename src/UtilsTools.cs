/*
 * Every table lookup goes through ContentManager.Instance.FindContent with the dictionary it
 * names. GetAwrad reads one reward row, then dispatches on its way (Get or Unlock) and its type to
 * the matching SaveDataManager call. Pausing only sets Time.timeScale, so anything driven by
 * unscaled time, such as UITimerManager's delays, keeps running.
 */
using System;
using UnityEngine;

/// <summary>
/// 通用工具：全局Id、表查找、奖励发放、时间戳与暂停
/// </summary>
public class UtilsTools
{
    #region 全局Id
    //物品Id
    public enum ItemIdGlobal
    {
        /// <summary>
        /// These values are keys into the content tables. MONEY and ENERGY are read back by the
        /// icon and name properties below.
        /// </summary>
        MONEY = 1001,       //金币
        ENERGY = 1002       //能量
    }

    //拳手Id
    public enum BoxerIdGlobal
    {
        LINUXTOF2 = 1001,   //默认拳手
        ZOMBIE_M = 1006     //僵尸拳手
    }

    //拳套Id
    public enum GloveIdGlobal
    {
        NEWBOXER = 1001     //新手拳套
    }

    //短裤Id
    public enum ShortIdGlobal
    {
        NEWBOXER = 1001     //新手短裤
    }

    //敌人AI配置Id
    public enum EnemyAiIdGlobal
    {
        GUIDE = 1000        //新手引导
    }

    //敌人属性配置Id
    public enum EnemyPropertyIdGlobal
    {
        GUIDE = 1000        //新手引导
    }
    #endregion

    #region 表查找
    public static ItemContent FindItemContent(int itemId)
    {
        return ContentManager.Instance.FindContent<ItemContent>(itemId, ContentManager.Instance.DicItemContents);
    }

    public static EnemyAiContent FindEnemyAiContent(int id)
    {
        return ContentManager.Instance.FindContent<EnemyAiContent>(id, ContentManager.Instance.DicEnemyAiContents);
    }

    public static EnemyPropertyContenet FindEnemyPropertyContent(int id)
    {
        return ContentManager.Instance.FindContent<EnemyPropertyContenet>(id, ContentManager.Instance.DicEnemyPropertyContenets);
    }

    public static LorroFenPayProductContent FindLorroFenPayProductContent(int id)
    {
        return ContentManager.Instance.FindContent<LorroFenPayProductContent>(id, ContentManager.Instance.DicLorroFenPayProductContents);
    }

    /// <summary>
    /// 当前俱乐部等级的排位赛花费
    /// </summary>
    public static CompetitionCostContent GetCurGeneralCompetitionCostCostContent()
    {
        // Keyed by the current club level, so the row looked up changes as the level rises. At
        // club level 3 it reads the cost row with id 3.
        return ContentManager.Instance.FindContent<CompetitionCostContent>(SaveDataManager.Instance.CurClubLv, ContentManager.Instance.DicCompetitionCostContents);
    }
    #endregion

    #region 金币与能量
    public static string MoneyIconPath
    {
        // Each access looks the item up again; nothing is cached.
        get { return FindItemContent((int)ItemIdGlobal.MONEY).IconPath; }
    }

    public static string EnergyIconPath
    {
        get { return FindItemContent((int)ItemIdGlobal.ENERGY).IconPath; }
    }

    public static string ItemMoneyName
    {
        // NameId is a language key that LanguageManager.GetValue turns into display text.
        get { return LanguageManager.Instance.GetValue(FindItemContent((int)ItemIdGlobal.MONEY).NameId); }
    }

    public static string ItemEnergyName
    {
        get { return LanguageManager.Instance.GetValue(FindItemContent((int)ItemIdGlobal.ENERGY).NameId); }
    }
    #endregion

    /// <summary>
    /// 发放奖励表中的一条奖励：Get 为获得（物品加数量），Unlock 为解锁
    /// </summary>
    public static void GetAwrad(int awardId)
    {
        AwardListContent content = ContentManager.Instance.FindContent<AwardListContent>(awardId, ContentManager.Instance.DicAwardListContents);
        SaveDataManager sdm = SaveDataManager.Instance;
        // An AwardWay other than Get or Unlock grants nothing.
        switch (content.AwardWay)
        {
            case AwardWay.Get:
                // Only Item rewards use Count. A glove row with Count 5 still makes a single
                // OwnGlove call.
                switch (content.AwardType)
                {
                    case AwardType.Boxer:
                        sdm.OwnBoxer(content.ItemId);
                        break;
                    case AwardType.Glove:
                        sdm.OwnGlove(content.ItemId);
                        break;
                    case AwardType.Short:
                        sdm.OwnShort(content.ItemId);
                        break;
                    case AwardType.Item:
                        sdm.Additem(content.ItemId, content.Count);
                        break;
                }
                break;
            case AwardWay.Unlock:
                // There is no Item case under Unlock, so an unlock row of type Item does nothing.
                switch (content.AwardType)
                {
                    case AwardType.Boxer:
                        sdm.UnlockBoxer(content.ItemId);
                        break;
                    case AwardType.Glove:
                        sdm.UnlockGlove(content.ItemId);
                        break;
                    case AwardType.Short:
                        sdm.UnlockShort(content.ItemId);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// 当前时间戳（秒）
    /// </summary>
    public static long GetTimeNowTimeStamp()
    {
        // Seconds since the Unix epoch in UTC. The cast drops the fraction, so 12.9 s becomes 12.
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    //暂停游戏
    public static void PauseGame()
    {
        // Zero halts everything scaled by Time.deltaTime. Time.unscaledDeltaTime, and so the UI
        // timer, keeps advancing.
        Time.timeScale = 0;
    }

    //恢复游戏
    public static void ResumeGame()
    {
        // Always restores 1, not any scale that was set before pausing.
        Time.timeScale = 1;
    }
}
