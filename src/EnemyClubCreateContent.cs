/*
 * Reads one club-generation table row into fields by fixed column index, starting at column 1. The
 * Id in column 0 is not stored.
 */
using System.Collections.Generic;

/// <summary>
/// 电脑俱乐部生成表一行：Id,ClubNum,MinLv,MaxLv,MinScore,MaxScore（最大值不含）
/// </summary>
public class EnemyClubCreateContent
{
    public int ClubNum;     //生成数量
    public int MinLv;
    public int MaxLv;
    public int MinScore;
    public int MaxScore;

    public EnemyClubCreateContent(List<string> rowData)
    {
        ClubNum = int.Parse(rowData[1]);
        MinLv = int.Parse(rowData[2]);
        MaxLv = int.Parse(rowData[3]);
        MinScore = int.Parse(rowData[4]);
        MaxScore = int.Parse(rowData[5]);
    }
}
