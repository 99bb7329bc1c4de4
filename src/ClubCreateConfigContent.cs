/*
 * One row of the club creation flag and color table; the second cell must spell a
 * ClubCreateConfigMemberType name exactly, such as "ColorIconPath", or Enum.Parse throws.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 创建俱乐部的旗帜与底色表一行：Id,MemberType,FlagPath,ColorPath（按MemberType只填其一）
/// </summary>
public class ClubCreateConfigContent
{
    public int Id;
    public ClubCreateConfigMemberType MemberType;
    public string FlagPath;
    public string ColorPath;

    public ClubCreateConfigContent(List<string> rowData)
    {
        Id = int.Parse(rowData[0]);
        MemberType = (ClubCreateConfigMemberType)Enum.Parse(typeof(ClubCreateConfigMemberType), rowData[1]);
        FlagPath = rowData[2];
        ColorPath = rowData[3];
    }
}
