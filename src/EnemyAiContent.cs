/*
 * Turns one enemy AI table row into typed fields by fixed column index. A cell that is not a
 * number makes the constructor throw.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 敌人AI表一行：Id,RankRangeMin,RankRangeMax（排位分闭区间）,PunchInterval（出拳间隔秒数）,GuardChance（对方出拳时防御的百分比概率）
/// </summary>
public class EnemyAiContent
{
    public int Id;
    public int RankRangeMin;
    public int RankRangeMax;
    public float PunchInterval;
    public int GuardChance;

    public EnemyAiContent(List<string> rowData)
    {
        Id = int.Parse(rowData[0]);
        RankRangeMin = int.Parse(rowData[1]);
        RankRangeMax = int.Parse(rowData[2]);
        // The invariant culture keeps "1.5" as 1.5 seconds on any device locale.
        PunchInterval = float.Parse(rowData[3], CultureInfo.InvariantCulture);
        GuardChance = int.Parse(rowData[4]);
    }
}
