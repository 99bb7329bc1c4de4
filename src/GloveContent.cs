/*
 * Parses one glove table row by fixed column index into price, four stat bonuses and an unlock
 * rule. A bad number, or an unlock name not in the enum, makes the constructor throw.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 拳套表一行：Id,NameId,IconPath,Cost,Vitality,Strength,Stamina,Speed,UnlockCondition,UnlockParam
/// </summary>
public class GloveContent
{
    public int Id;
    public int NameId;              //名称的语言Id
    public string IconPath;
    public int Cost;
    public int Vitality;            //活力加成
    public int Strength;            //力量加成
    public int Stamina;             //耐力加成
    public int Speed;               //速度加成
    public UnlockCondition UnlockCondition;
    public int UnlockParam;

    public GloveContent(List<string> rowData)
    {
        Id = int.Parse(rowData[0]);
        NameId = int.Parse(rowData[1]);
        IconPath = rowData[2];
        Cost = int.Parse(rowData[3]);
        Vitality = int.Parse(rowData[4]);
        Strength = int.Parse(rowData[5]);
        Stamina = int.Parse(rowData[6]);
        Speed = int.Parse(rowData[7]);
        // Enum.Parse takes the member name, or a numeric string, as written in the table, and it
        // is case-sensitive.
        UnlockCondition = (UnlockCondition)Enum.Parse(typeof(UnlockCondition), rowData[8]);
        UnlockParam = int.Parse(rowData[9]);
    }
}
