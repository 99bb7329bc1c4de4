/// <summary>
/// 物品Id
/// </summary>
public enum MyItems
{
    Money_1 = 1001    //金币
}
