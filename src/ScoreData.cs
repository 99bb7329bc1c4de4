/// <summary>
/// 一名拳击手一个回合（或整场）的统计
/// </summary>
public class ScoreData
{
    private int _punchCount;
    private int _hitCount;
    private int _score;

    /// <summary>
    /// 出拳数
    /// </summary>
    public int PunchCount
    {
        get { return _punchCount; }
    }

    /// <summary>
    /// 命中数（含被防住的）
    /// </summary>
    public int HitCount
    {
        get { return _hitCount; }
    }

    /// <summary>
    /// 命中率（百分比），没出拳为0
    /// </summary>
    public int HitRate
    {
        // Integer division truncates: 3 hits from 7 punches gives 300 / 7 = 42, and zero punches
        // returns 0 instead of dividing by zero.
        get { return _punchCount == 0 ? 0 : _hitCount * 100 / _punchCount; }
    }

    /// <summary>
    /// 得分，最后一回合结束时按整场得分决定胜负
    /// </summary>
    public int Score
    {
        get { return _score; }
    }

    public void AddPunch()
    {
        _punchCount++;
    }

    public void AddHit(int score)
    {
        // A guarded hit arrives with score 0, so it raises the hit count and the rate without
        // adding points.
        _hitCount++;
        _score += score;
    }
}
