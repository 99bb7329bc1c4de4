/*
 * Turns one award-table row of strings into typed fields and skips the Id column at index 0. Enum
 * columns must match member names exactly, because this Enum.Parse call is case-sensitive and
 * throws otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 奖励表一行：Id,AwardType,AwardWay,ItemId,Count,FrameColor
/// </summary>
public class AwardListContent
{
    public AwardType AwardType;
    public AwardWay AwardWay;
    public int ItemId;          //按AwardType为拳手、拳套、短裤或物品的Id
    public int Count;
    public Color FrameColor;    //边框颜色

    public AwardListContent(List<string> rowData)
    {
        AwardType = (AwardType)Enum.Parse(typeof(AwardType), rowData[1]);
        AwardWay = (AwardWay)Enum.Parse(typeof(AwardWay), rowData[2]);
        ItemId = int.Parse(rowData[3]);
        Count = int.Parse(rowData[4]);
        FrameColor = ContentManager.ParseColor(rowData[5]);
    }
}
