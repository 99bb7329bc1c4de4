/*
 * One row of the computer club table, split into cells by ContentManager.LoadTable; the first two
 * cells must be integers or int.Parse throws.
 */
using System.Collections.Generic;

/// <summary>
/// 电脑俱乐部表一行：Id,NameId,LogoIconPath,BottomColorPath
/// </summary>
public class ClubContent
{
    public int Id;
    public int NameId;
    public string LogoIconPath;
    public string BottomColorPath;

    public ClubContent(List<string> rowData)
    {
        Id = int.Parse(rowData[0]);
        NameId = int.Parse(rowData[1]);
        LogoIconPath = rowData[2];
        BottomColorPath = rowData[3];
    }
}
