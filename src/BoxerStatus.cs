/// <summary>
/// 拳手状态相关常量
/// </summary>
public class BoxerStatus
{
    //金币复活不消耗体力
    public const int GOLD_PIECE = 0;
}
