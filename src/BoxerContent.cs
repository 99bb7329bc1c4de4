/*
 * Turns one boxer-table row of strings into typed fields by fixed column index. Every numeric
 * column uses int.Parse, and the unlock column must name an UnlockCondition member exactly, so a
 * malformed row throws from the constructor.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 拳手表一行：Id,Name,CnName,IconPath,FlagIconPath,Cost,Vitality,Strength,Stamina,Speed,UnlockCondition,UnlockParam
/// </summary>
public class BoxerContent
{
    public int Id;
    public string Name;
    public string CnName;
    public string IconPath;
    public string FlagIconPath;     //国旗图标
    public int Cost;
    public int Vitality;            //活力
    public int Strength;            //力量
    public int Stamina;             //耐力
    public int Speed;               //速度
    /// <summary>
    /// Read together with UnlockParam: for ClubLv, BoxerItem shows UnlockParam as the required
    /// level.
    /// </summary>
    public UnlockCondition UnlockCondition;
    public int UnlockParam;

    public BoxerContent(List<string> rowData)
    {
        Id = int.Parse(rowData[0]);
        Name = rowData[1];
        CnName = rowData[2];
        IconPath = rowData[3];
        FlagIconPath = rowData[4];
        Cost = int.Parse(rowData[5]);
        Vitality = int.Parse(rowData[6]);
        Strength = int.Parse(rowData[7]);
        Stamina = int.Parse(rowData[8]);
        Speed = int.Parse(rowData[9]);
        UnlockCondition = (UnlockCondition)Enum.Parse(typeof(UnlockCondition), rowData[10]);
        UnlockParam = int.Parse(rowData[11]);
    }
}
