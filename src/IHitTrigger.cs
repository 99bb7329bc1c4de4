/// <summary>
/// 攻击判定（拳头），打开时才报告碰撞
/// </summary>
public interface IHitTrigger
{
}
