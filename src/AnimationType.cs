/// <summary>
/// 战斗动画类型，名字即 Animation 上的片段名
/// </summary>
public enum AnimationType
{
    /// <summary>
    /// Each member's name must match a clip name on the boxer's Animation, since
    /// AnimationControl.Play looks clips up by ToString.
    /// </summary>
    Idle,
    CrossLeft,
    CrossRight,
    HookLeft,
    HookRight,
    UpHookLeft,
    UpHookRight,
    Guard,
    GuardResponse,
    Dodge,
    DodgeResponse,
    Hit,
    MoveForward,
    MoveBehind,
    MoveLeft,
    MoveRight,
    KnockOut,           //被直拳、摆拳击倒
    KnockOutUp          //被上勾拳击倒
}
