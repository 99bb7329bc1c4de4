/// <summary>
/// 场景索引
/// </summary>
public class SceneIndex
{
    public const int MainMenu = 2;     //俱乐部主菜单
    public const int Gameplay = 3;     //比赛
}
