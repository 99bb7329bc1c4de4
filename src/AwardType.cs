/// <summary>
/// 奖励类型
/// </summary>
public enum AwardType
{
    Boxer,
    Glove,
    Short,
    Item,
}
