/*
 * Common leaderboard row built either from the player's save data or from an AI club record, so
 * both kinds can be sorted together with ScoreCompare.
 */
using System.Collections.Generic;

/// <summary>
/// 俱乐部排行榜中的一行数据：玩家俱乐部或电脑俱乐部的名称、等级和排位分。
/// </summary>
public class ClubRankInfoItemData
{
    public string ClubName;
    public int ClubLv;
    public int Score;

    /// <summary>
    /// 玩家自己的俱乐部
    /// </summary>
    public ClubRankInfoItemData(JsonSaveData saveData)
    {
        ClubName = saveData.ClubName;
        ClubLv = saveData.ClubLv;
        Score = saveData.ClubScore;
    }

    /// <summary>
    /// 电脑俱乐部，名称按当前语言从俱乐部表取
    /// </summary>
    public ClubRankInfoItemData(JsonEnemyClubInfo enemyClubInfo)
    {
        // If ClubId has no row in the club table, content is null and the next line throws.
        ClubContent content = ContentManager.Instance.FindContent<ClubContent>(enemyClubInfo.ClubId, ContentManager.Instance.DicClubContents);
        ClubName = LanguageManager.Instance.GetValue(content.NameId);
        ClubLv = enemyClubInfo.ClubLv;
        Score = enemyClubInfo.Score;
    }

    /// <summary>
    /// 按排位分从高到低排序
    /// </summary>
    public class ScoreCompare : IComparer<ClubRankInfoItemData>
    {
        public int Compare(ClubRankInfoItemData x, ClubRankInfoItemData y)
        {
            // Comparing y to x puts higher scores first, so 900 sorts ahead of 700; equal scores
            // compare as 0.
            return y.Score.CompareTo(x.Score);
        }
    }
}
