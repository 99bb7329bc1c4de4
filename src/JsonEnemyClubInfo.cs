/// <summary>
/// 存档中的电脑俱乐部信息
/// </summary>
public class JsonEnemyClubInfo
{
    public int ClubId;
    public int ClubLv;
    public int CurExp;
    public int Score;       //排位分

    /// <summary>
    /// 读档用
    /// </summary>
    public JsonEnemyClubInfo()
    {
    }

    public JsonEnemyClubInfo(int id)
    {
        ClubId = id;
    }

    /// <summary>
    /// 生成时暂存等级和排位分
    /// </summary>
    public JsonEnemyClubInfo(int lv, int score)
    {
        ClubLv = lv;
        Score = score;
    }
}
