/// <summary>
/// 拳击手的输入命令
/// </summary>
public enum CommondType
{
    CrossLeft,          //左直拳
    CrossRight,         //右直拳
    HookLeft,           //左摆拳
    HookRight,          //右摆拳
    UpHookLeft,         //左上勾拳
    UpHookRight,        //右上勾拳
    Dodge,              //闪避
    /// <summary>
    /// Guard is switched by an open and a close command rather than held.
    /// </summary>
    GuardOpen,          //打开防御
    GuardClose,         //关闭防御
    MoveForward,        //前移
    MoveBehind,         //后移
    MoveLeft,           //左移
    MoveRight           //右移
}
