/// <summary>
/// 友盟关卡打点Id
/// </summary>
public class LorroFenUmengId
{
    //排位比赛
    public const string CurLevelId = "Competition";
}
