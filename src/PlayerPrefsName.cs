/*
 * Holds the PlayerPrefs key strings for sound, music, first launch, tutorial, energy recovery and
 * rating state, so readers and writers share one spelling.
 */
using UnityEngine;

/// <summary>
/// PlayerDataManager reads HaveGetEvaluationAward with a default of 0, where 1 means claimed.
/// </summary>
public class PlayerPrefsName {
    //玩家音效开关
    public const string SoundSwitch = "SoundSwitch";
    //玩家音乐开关
    public const string MusicSwitch = "MusicSwitch";

    //是否为首次登陆的存储字段
    public const string IsFirstIn = "IsFirstIn";
    //玩家是否已经完成新手引导
    public const string IsCompleteGuide = "IsCompleteGuide";


    //体力恢复倒计时
    public const string LastRecoveryEnergyTime = "LastRecoveryEnergyTime";

    //玩家是否完成第一次竞技
    public const string OpenedFirstCompetition = "OpenedFirstCompetition";

    //是否领取好评奖励
    public const string HaveGetEvaluationAward = "HaveGetEvaluationAward";
    //是否已展示第一次好评弹出窗
    public const string HaveShowFirstEvaluationPopUp = "HaveShowFirstEvaluationPopUp";
}
