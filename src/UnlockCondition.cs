/// <summary>
/// 解锁条件
/// </summary>
public enum UnlockCondition
{
    UnLock,     //默认解锁
    ClubLv,     //俱乐部等级达到UnlockParam
    GiftBag,    //礼包获得
}
