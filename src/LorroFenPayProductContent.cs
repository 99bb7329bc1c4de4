/*
 * Parses one billing-product row by column position: column 0 goes through int.Parse and throws on
 * non-numeric text, while the rest, Price included, stay strings.
 */
using System.Collections.Generic;

/// <summary>
/// 计费商品表一行：ProductId,ProductName,ProductDes,Price
/// </summary>
public class LorroFenPayProductContent
{
    public int ProductId;
    public string ProductName;
    public string ProductDes;
    public string Price;

    public LorroFenPayProductContent(List<string> rowData)
    {
        ProductId = int.Parse(rowData[0]);
        ProductName = rowData[1];
        ProductDes = rowData[2];
        Price = rowData[3];
    }
}
