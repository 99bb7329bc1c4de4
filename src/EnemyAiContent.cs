using System.Collections.Generic;

/// <summary>
/// 敌人AI表一行：Id,RankRangeMin,RankRangeMax（排位分闭区间）
/// </summary>
public class EnemyAiContent
{
    public int Id;
    public int RankRangeMin;
    public int RankRangeMax;

    public EnemyAiContent(List<string> rowData)
    {
        Id = int.Parse(rowData[0]);
        RankRangeMin = int.Parse(rowData[1]);
        RankRangeMax = int.Parse(rowData[2]);
    }
}
