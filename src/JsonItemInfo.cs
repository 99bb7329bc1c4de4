/// <summary>
/// 存档中的物品数量
/// </summary>
public class JsonItemInfo
{
    public int ItemId;
    public int Count;

    /// <summary>
    /// 读档用
    /// </summary>
    public JsonItemInfo()
    {
    }

    public JsonItemInfo(int id)
    {
        ItemId = id;
    }
}
