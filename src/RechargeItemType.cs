/// <summary>
/// 充值项类型
/// </summary>
public enum RechargeItemType
{
    Money,
    Energy,
}
