/*
 * One row of the club experience table, keyed by its Level cell; both cells must parse as
 * integers.
 */
using System.Collections.Generic;

/// <summary>
/// 俱乐部经验表一行：Level,UpLvExp
/// </summary>
public class ClubExpContent
{
    public int Level;
    public int UpLvExp;     //升到下一级所需经验

    public ClubExpContent(List<string> rowData)
    {
        Level = int.Parse(rowData[0]);
        UpLvExp = int.Parse(rowData[1]);
    }
}
