/*
 * Parses one rank-award row by column position. ContentManager helpers decode the colour and the
 * ;-separated award ids, and a non-numeric Id or RankScore makes int.Parse throw.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排位分奖励表一行：Id,RankScore,IconPath,EffectColor,ListAwardId（奖励Id以;分隔）
/// </summary>
public class RankScoreAwardContent
{
    public int Id;
    public int RankScore;           //达到的最高排位分
    public string IconPath;
    public Color EffectColor;       //光效颜色
    public List<int> ListAwardId;   //AwardListContent的Id

    public RankScoreAwardContent(List<string> rowData)
    {
        Id = int.Parse(rowData[0]);
        RankScore = int.Parse(rowData[1]);
        IconPath = rowData[2];
        EffectColor = ContentManager.ParseColor(rowData[3]);
        ListAwardId = ContentManager.ParseIntList(rowData[4]);
    }
}
