/// <summary>
/// 游戏配置
/// </summary>
public class GameConfig
{
    //本次启动是否还未记录登录（首个界面初始化时记一次登录打点）
    public static bool FirstLogin = true;

    //激活VIP时获得的专属拳手Id
    public static readonly int[] VIP_BOXER_ACTIVATE_ID = new int[] { 1007 };
}
