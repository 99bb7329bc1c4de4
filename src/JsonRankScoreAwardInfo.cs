/// <summary>
/// 存档中的排位分奖励状态
/// </summary>
public class JsonRankScoreAwardInfo
{
    public int RankScoreAwardId;
    public bool IsCanGet;       //可领取
    public bool HaveGet;        //已领取

    /// <summary>
    /// 读档用
    /// </summary>
    public JsonRankScoreAwardInfo()
    {
    }

    public JsonRankScoreAwardInfo(int id)
    {
        // Both flags start false: not claimable and not claimed.
        RankScoreAwardId = id;
    }
}
