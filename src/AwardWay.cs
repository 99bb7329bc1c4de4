/// <summary>
/// 奖励方式
/// </summary>
public enum AwardWay
{
    Get,        //获得
    Unlock,     //解锁
}
