/*
 * Keeps two per-boxer statistics maps keyed by BoxerCode, one for the current round and one for
 * the whole match. Each punch or hit updates both maps, and NewRound empties only the round map.
 * Instance is set in Awake, so it stays null until the component's object has woken. Entries are
 * created on first access, so callers get a zeroed ScoreData instead of a missing key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 比赛统计：按拳击手编号记录本回合和整场的出拳、命中和得分
/// </summary>
public class ScoreCalculManager : MonoBehaviour
{
    private const int HEAD_SCORE = 2;           //击中头部得分
    private const int BODY_SCORE = 1;           //击中身体得分
    private const int GUARD_SCORE = 0;          //被防住不得分

    private static ScoreCalculManager _instance;

    private Dictionary<int, ScoreData> _dicRoundScoreData = new Dictionary<int, ScoreData>();
    private Dictionary<int, ScoreData> _dicTotalScoreData = new Dictionary<int, ScoreData>();

    public static ScoreCalculManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 出拳计数
    /// </summary>
    public void AddPunchCount(BoxerState state)
    {
        GetRoundScoreData(state.BoxerCode).AddPunch();
        GetTotalScoreData(state.BoxerCode).AddPunch();
    }

    /// <summary>
    /// 命中计数，被防住的命中不得分
    /// </summary>
    public void AddHitCount(BoxerState state, bool isHead, bool isGuard)
    {
        // A guarded hit scores 0 even to the head; an unguarded head hit scores 2 and a body hit
        // 1.
        int score = isGuard ? GUARD_SCORE : (isHead ? HEAD_SCORE : BODY_SCORE);
        GetRoundScoreData(state.BoxerCode).AddHit(score);
        GetTotalScoreData(state.BoxerCode).AddHit(score);
    }

    /// <summary>
    /// 新回合：清空回合统计
    /// </summary>
    public void NewRound()
    {
        _dicRoundScoreData.Clear();
    }

    public ScoreData GetRoundScoreData(int boxerCode)
    {
        return GetScoreData(_dicRoundScoreData, boxerCode);
    }

    public ScoreData GetTotalScoreData(int boxerCode)
    {
        return GetScoreData(_dicTotalScoreData, boxerCode);
    }

    private ScoreData GetScoreData(Dictionary<int, ScoreData> dic, int boxerCode)
    {
        if (!dic.ContainsKey(boxerCode))
        {
            dic.Add(boxerCode, new ScoreData());
        }
        return dic[boxerCode];
    }
}
