/*
 * Keeps only the name column of one enemy name row.
 */
using System.Collections.Generic;

/// <summary>
/// 敌人名称表一行：Id,Name
/// </summary>
public class EnemyNameContent
{
    public string Name;

    public EnemyNameContent(List<string> rowData)
    {
        Name = rowData[1];
    }
}
