/// <summary>
/// 拳击手在战斗中的动作状态
/// </summary>
public enum MontionState
{
    Idle,               //待机（移动时也是待机）
    Attack,             //出拳中，拳头判定打开
    CloseFist,          //出拳收拳，拳头判定关闭
    Guard,              //防御
    GuardResponse,      //防御中被击中
    Dodge,              //闪避
    DodgeResponse,      //闪避成功，可反击
    Hit                 //被击中（含倒地）
}
