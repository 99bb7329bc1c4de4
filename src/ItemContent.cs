/*
 * Parses one item table row into Id, name text Id and icon path by column index.
 */
using System.Collections.Generic;

/// <summary>
/// 物品表一行：Id,NameId,IconPath
/// </summary>
public class ItemContent
{
    public int Id;
    public int NameId;
    public string IconPath;

    public ItemContent(List<string> rowData)
    {
        Id = int.Parse(rowData[0]);
        NameId = int.Parse(rowData[1]);
        IconPath = rowData[2];
    }
}
