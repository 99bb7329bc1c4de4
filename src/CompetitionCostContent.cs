/*
 * One row of the match cost table; the first cell, the club level, only serves ContentManager as
 * the dictionary key and is not kept here.
 */
using System.Collections.Generic;

/// <summary>
/// 普通竞技花费表一行：ClubLv,CostMoney,CostEnergy（以俱乐部等级为Id）
/// </summary>
public class CompetitionCostContent
{
    public int CostMoney;
    public int CostEnergy;

    public CompetitionCostContent(List<string> rowData)
    {
        CostMoney = int.Parse(rowData[1]);
        CostEnergy = int.Parse(rowData[2]);
    }
}
