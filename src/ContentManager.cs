/*
 * Lazily builds one ContentManager whose Init loads every table from Resources/Data once. Each CSV
 * goes into a dictionary keyed by its first column, and the table's own constructor builds each
 * row object from the list of cells. Other code reads the tables through the Dic properties, looks
 * rows up with FindContent or copies them with DataToList. ParseColor and ParseIntList are static
 * helpers for cells that hold a color or an id list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 内容表管理：每张表是 Resources/Data/ 下的一个 CSV（第一行为表头，第一列为整数Id），
/// 第一次取 Instance 时各读一次。表按读入顺序保存，DataToList 保持表中的顺序。
/// </summary>
public class ContentManager
{
    private static ContentManager _instance = null;
    private static readonly object _lock = new object();

    public static ContentManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The second null check inside the lock stops two threads that both saw null from
                // creating two managers.
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new ContentManager();
                        _instance.Init();
                    }
                }
            }
            return _instance;
        }
    }

    #region 表
    public Dictionary<int, BoxerContent> DicBoxerContents { get; private set; }
    public Dictionary<int, GloveContent> DicGlovesContents { get; private set; }
    public Dictionary<int, ShortContent> DicShortsContents { get; private set; }
    public Dictionary<int, ItemContent> DicItemContents { get; private set; }
    public Dictionary<int, ClubContent> DicClubContents { get; private set; }
    public Dictionary<int, ClubExpContent> DicClubExpContents { get; private set; }
    public Dictionary<int, ClubCreateConfigContent> DicClubCreateConfigContents { get; private set; }
    public Dictionary<int, EnemyAiContent> DicEnemyAiContents { get; private set; }
    public Dictionary<int, EnemyClubCreateContent> DicEnemyClubCreateContents { get; private set; }
    public Dictionary<int, EnemyNameContent> DicEnemyNameContents { get; private set; }
    public Dictionary<int, EnemyPropertyContenet> DicEnemyPropertyContenets { get; private set; }
    public Dictionary<int, RankScoreAwardContent> DicRankScoreAwardContents { get; private set; }
    public Dictionary<int, AwardListContent> DicAwardListContents { get; private set; }
    public Dictionary<int, RechargeListContent> DicRechargeListContents { get; private set; }
    public Dictionary<int, CompetitionCostContent> DicCompetitionCostContents { get; private set; }       //Id为俱乐部等级
    public Dictionary<int, LorroFenPayProductContent> DicLorroFenPayProductContents { get; private set; }
    #endregion

    private void Init()
    {
        // Any table that fails to load throws here, so the first Instance access fails as a whole.
        DicBoxerContents = LoadTable("BoxerContent", row => new BoxerContent(row));
        DicGlovesContents = LoadTable("GloveContent", row => new GloveContent(row));
        DicShortsContents = LoadTable("ShortContent", row => new ShortContent(row));
        DicItemContents = LoadTable("ItemContent", row => new ItemContent(row));
        DicClubContents = LoadTable("ClubContent", row => new ClubContent(row));
        DicClubExpContents = LoadTable("ClubExpContent", row => new ClubExpContent(row));
        DicClubCreateConfigContents = LoadTable("ClubCreateConfigContent", row => new ClubCreateConfigContent(row));
        DicEnemyAiContents = LoadTable("EnemyAiContent", row => new EnemyAiContent(row));
        DicEnemyClubCreateContents = LoadTable("EnemyClubCreateContent", row => new EnemyClubCreateContent(row));
        DicEnemyNameContents = LoadTable("EnemyNameContent", row => new EnemyNameContent(row));
        DicEnemyPropertyContenets = LoadTable("EnemyPropertyContenet", row => new EnemyPropertyContenet(row));
        DicRankScoreAwardContents = LoadTable("RankScoreAwardContent", row => new RankScoreAwardContent(row));
        DicAwardListContents = LoadTable("AwardListContent", row => new AwardListContent(row));
        DicRechargeListContents = LoadTable("RechargeListContent", row => new RechargeListContent(row));
        DicCompetitionCostContents = LoadTable("CompetitionCostContent", row => new CompetitionCostContent(row));
        DicLorroFenPayProductContents = LoadTable("LorroFenPayProductContent", row => new LorroFenPayProductContent(row));
    }

    /// <summary>
    /// 读一张表：跳过表头，每行按逗号分列，以第一列为Id
    /// </summary>
    private Dictionary<int, T> LoadTable<T>(string name, Func<List<string>, T> createRow)
    {
        Dictionary<int, T> dic = new Dictionary<int, T>();
        // Resources.Load returns null for a missing asset, so a wrong table name throws
        // NullReferenceException here.
        string[] lines = Resources.Load<TextAsset>("Data/" + name).text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            // Splitting on '\n' and then trimming '\r' reads both Unix and Windows line endings;
            // blank lines, including one after a trailing newline, are skipped.
            string line = lines[i].TrimEnd('\r');
            if (line.Length == 0)
            {
                continue;
            }
            // Because the split is plain, cell text must not contain commas, and cells keep any
            // surrounding spaces.
            List<string> row = new List<string>(line.Split(','));
            // A first cell that is not an integer throws FormatException, and a repeated Id makes
            // Add throw ArgumentException.
            dic.Add(int.Parse(row[0]), createRow(row));
        }
        return dic;
    }

    /// <summary>
    /// 表转列表，保持表中的顺序
    /// </summary>
    public List<T> DataToList<T>(Dictionary<int, T> dic)
    {
        // The new list holds the same row objects, so editing the list leaves the table alone, but
        // editing a row changes it.
        return new List<T>(dic.Values);
    }

    /// <summary>
    /// 按Id查找，没有则返回null
    /// </summary>
    public T FindContent<T>(int id, Dictionary<int, T> dic)
    {
        T content;
        // On a miss, TryGetValue sets default(T), which is null for the row classes.
        dic.TryGetValue(id, out content);
        return content;
    }

    #region 单元格解析
    /// <summary>
    /// "#RRGGBBAA" 转颜色
    /// </summary>
    public static Color ParseColor(string hex)
    {
        // Each pair of hex digits is divided by 255, so "#FF000080" gives red 1, green 0, blue 0
        // and alpha about 0.5. The string needs all nine characters, or Substring throws.
        return new Color(Convert.ToInt32(hex.Substring(1, 2), 16) / 255f, Convert.ToInt32(hex.Substring(3, 2), 16) / 255f,
            Convert.ToInt32(hex.Substring(5, 2), 16) / 255f, Convert.ToInt32(hex.Substring(7, 2), 16) / 255f);
    }

    /// <summary>
    /// "1001;1002" 转整数列表
    /// </summary>
    public static List<int> ParseIntList(string cell)
    {
        List<int> list = new List<int>();
        // An empty cell or a trailing ';' yields an empty piece that int.Parse rejects; "2;5"
        // gives [2, 5].
        foreach (string s in cell.Split(';'))
        {
            list.Add(int.Parse(s));
        }
        return list;
    }
    #endregion
}
