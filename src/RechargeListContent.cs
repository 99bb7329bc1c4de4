/*
 * Parses one recharge row by column position, starting at column 1. The type column must match a
 * RechargeItemType name exactly, such as Money, or Enum.Parse throws. The two prices stay as
 * display strings, while counts and ids go through int.Parse.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 充值列表一行：Id,RechargeItemType,TitleId,IconPath,ItemIconPath,ItemCount,InLandPrice,InLandSpeculativePrice,LorroFenPayProductId
/// </summary>
public class RechargeListContent
{
    public RechargeItemType RechargeItemType;
    public int TitleId;
    public string IconPath;
    public string ItemIconPath;
    public int ItemCount;
    public string InLandPrice;              //显示的价格
    public string InLandSpeculativePrice;   //显示的原价
    public int LorroFenPayProductId;

    public RechargeListContent(List<string> rowData)
    {
        RechargeItemType = (RechargeItemType)Enum.Parse(typeof(RechargeItemType), rowData[1]);
        TitleId = int.Parse(rowData[2]);
        IconPath = rowData[3];
        ItemIconPath = rowData[4];
        ItemCount = int.Parse(rowData[5]);
        InLandPrice = rowData[6];
        InLandSpeculativePrice = rowData[7];
        LorroFenPayProductId = int.Parse(rowData[8]);
    }
}
