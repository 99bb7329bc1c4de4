/// <summary>
/// 常量
/// </summary>
public class Constant
{
    //场景索引
    public enum SceneIndex
    {
        ClubScene = 2
    }
}
