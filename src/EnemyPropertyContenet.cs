/*
 * Reads one enemy attribute table row into rank bounds and four attribute bounds by fixed column
 * index. Column 0, the Id, is not stored, and a non-numeric cell makes the constructor throw.
 */
using System.Collections.Generic;

/// <summary>
/// 敌人四围表一行：Id,RankRangeMin,RankRangeMax,VitRangeMin,VitRangeMax,StrRanageMin,StrRangeMax,
/// StaRangeMin,StaRangeMax,SpeRangeMin,SpeRangeMax（排位分为闭区间，四围的最大值不含）
/// </summary>
public class EnemyPropertyContenet
{
    public int RankRangeMin;
    public int RankRangeMax;
    public int VitRangeMin;
    public int VitRangeMax;
    public int StrRanageMin;
    public int StrRangeMax;
    public int StaRangeMin;
    public int StaRangeMax;
    public int SpeRangeMin;
    public int SpeRangeMax;

    public EnemyPropertyContenet(List<string> rowData)
    {
        // Columns come in min/max pairs, so each range's min sits at an odd index and its max
        // right after it.
        RankRangeMin = int.Parse(rowData[1]);
        RankRangeMax = int.Parse(rowData[2]);
        VitRangeMin = int.Parse(rowData[3]);
        VitRangeMax = int.Parse(rowData[4]);
        StrRanageMin = int.Parse(rowData[5]);
        StrRangeMax = int.Parse(rowData[6]);
        StaRangeMin = int.Parse(rowData[7]);
        StaRangeMax = int.Parse(rowData[8]);
        SpeRangeMin = int.Parse(rowData[9]);
        SpeRangeMax = int.Parse(rowData[10]);
    }
}
