/*
 * Rank score and experience rules for clubs, used for both the player's settlement and the AI
 * simulation. CalculScore turns the score gap into an Elo-style win expectation and moves points
 * from the loser to the winner. AddClubExp then spends the earned experience on level ups.
 * SimulateClubBattle pairs the AI clubs, draws each winner with the same expectation and runs both
 * steps for each pair.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 俱乐部规则：比赛后排位积分的转移、俱乐部经验与升级、AI俱乐部之间的模拟比赛
/// </summary>
public class ClubManager
{
    //一场比赛最多转移的排位分
    private const int SCORE_K = 32;
    //分差每多400分，强者的胜率期望约为弱者的10倍
    private const float SCORE_SCALE = 400f;

    private static ClubManager _instance;

    public static ClubManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ClubManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 胜方按分差的胜率期望赢得败方的积分（爆冷赢得多，强胜弱赢得少，每场1~32分，败方积分不会低于0）。
    /// 经验：胜方得到按期望算出的积分数，败方得一半（至少1点）。
    /// </summary>
    /// <param name="winnerScore">胜方排位分</param>
    /// <param name="loserScore">败方排位分</param>
    /// <param name="winnerExp">胜方获得的经验</param>
    /// <param name="loserExp">败方获得的经验</param>
    public void CalculScore(ref int winnerScore, ref int loserScore, out int winnerExp, out int loserExp)
    {
        // Example: equal scores give an expectation of 0.5 and 16 points. A winner at 1000 beating
        // a loser at 1400 has an expectation of 1/11 and gets 29 points; 1400 beating 1000 gets
        // about 3.
        int points = (int)Math.Round(SCORE_K * (1f - WinExpectation(winnerScore, loserScore)));
        if (points < 1)
        {
            points = 1;
        }
        winnerExp = points;
        loserExp = Math.Max(1, points / 2);

        //只转移败方持有的积分
        int move = Math.Min(points, Math.Max(loserScore, 0));
        winnerScore += move;
        loserScore -= move;
    }

    /// <summary>
    /// 增加经验，满了升级（可连升），到最高等级后等级不再增加，经验停在升级所需经验
    /// </summary>
    public void AddClubExp(ref int exp, ref int lv, int score)
    {
        exp += score;
        int maxLv = SaveDataManager.Instance.MaxClubLv;
        // Example: at level 1 with 90 exp, adding 50 when level 1 needs 100 and level 2 needs 120
        // leaves the club at level 2 with 40.
        while (lv < maxLv && exp >= GetUpLvExp(lv))
        {
            exp -= GetUpLvExp(lv);
            lv++;
        }
        if (lv >= maxLv)
        {
            exp = Math.Min(exp, GetUpLvExp(lv));
        }
    }

    /// <summary>
    /// AI俱乐部两两随机配对各打一场（人数为单数时一家轮空），按分差期望决定胜负，再按同样规则结算积分与经验
    /// </summary>
    public void SimulateClubBattle(JsonEnemyClubInfo[] clubs)
    {
        List<JsonEnemyClubInfo> list = new List<JsonEnemyClubInfo>();
        for (int i = 0; i < clubs.Length; i++)
        {
            ShareMethodTools.RandInsertToList(list, clubs[i]);
        }

        // With an odd count, the last club in list gets no match this time.
        for (int i = 0; i + 1 < list.Count; i += 2)
        {
            JsonEnemyClubInfo a = list[i];
            JsonEnemyClubInfo b = list[i + 1];
            bool aWin = UnityEngine.Random.Range(0f, 1f) < WinExpectation(a.Score, b.Score);
            JsonEnemyClubInfo winner = aWin ? a : b;
            JsonEnemyClubInfo loser = aWin ? b : a;

            int winnerExp;
            int loserExp;
            CalculScore(ref winner.Score, ref loser.Score, out winnerExp, out loserExp);
            AddClubExp(ref winner.CurExp, ref winner.ClubLv, winnerExp);
            AddClubExp(ref loser.CurExp, ref loser.ClubLv, loserExp);
        }
    }

    /// <summary>
    /// 积分为 scoreA 的一方战胜 scoreB 一方的期望（0~1）
    /// </summary>
    private float WinExpectation(int scoreA, int scoreB)
    {
        return 1f / (1f + (float)Math.Pow(10, (scoreB - scoreA) / SCORE_SCALE));
    }

    private int GetUpLvExp(int lv)
    {
        return SaveDataManager.Instance.GetClubUpLvExp(lv);
    }
}
