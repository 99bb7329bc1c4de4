/*
 * Static accessors over PlayerPrefs for the guide, first-competition, energy-recovery,
 * review-reward and sound settings. Each bool getter compares the stored int with 1, so any other
 * stored value reads as false. Each setter writes the value and then calls PlayerPrefs.Save at
 * once.
 */
using UnityEngine;

/// <summary>
/// 读写 PlayerPrefs 中的标记，键名见 PlayerPrefsName。布尔值存为 int，1 为真。
/// </summary>
public class PlayerPrefsTools
{
    #region 新手引导
    //玩家是否已经完成新手引导
    public static bool IsCompleteGuide
    {
        get { return PlayerPrefs.GetInt(PlayerPrefsName.IsCompleteGuide, 0) == 1; }
    }

    public static void SetIsCompleteGuide(bool value)
    {
        SetBool(PlayerPrefsName.IsCompleteGuide, value);
    }

    //玩家是否完成第一次竞技
    public static bool OpenedFirstCompetition
    {
        get { return PlayerPrefs.GetInt(PlayerPrefsName.OpenedFirstCompetition, 0) == 1; }
    }

    public static void SetOpenedFirstCompetition(bool value)
    {
        SetBool(PlayerPrefsName.OpenedFirstCompetition, value);
    }
    #endregion

    #region 体力恢复
    //上次恢复体力的时间戳（秒）
    public static long LastRecoveryEnergyTimeStamp
    {
        // Stored as an int; the getter widens it back to long and gives 0 when nothing has been
        // saved.
        get { return PlayerPrefs.GetInt(PlayerPrefsName.LastRecoveryEnergyTime, 0); }
    }

    public static void SetLastRecoveryEnergyTimeStamp(long timeStamp)
    {
        PlayerPrefs.SetInt(PlayerPrefsName.LastRecoveryEnergyTime, (int)timeStamp);
        PlayerPrefs.Save();
    }
    #endregion

    #region 好评
    //是否领取好评奖励
    public static bool HaveGetEvaluationAward
    {
        get { return PlayerPrefs.GetInt(PlayerPrefsName.HaveGetEvaluationAward, 0) == 1; }
    }

    public static void SetHaveGetEvaluationAward(bool value)
    {
        SetBool(PlayerPrefsName.HaveGetEvaluationAward, value);
    }

    //是否已展示第一次好评弹出窗
    public static bool HaveShowFirstEvaluationPopUp
    {
        get { return PlayerPrefs.GetInt(PlayerPrefsName.HaveShowFirstEvaluationPopUp, 0) == 1; }
    }

    public static void SetHaveShowFirstEvaluationPopUp(bool value)
    {
        SetBool(PlayerPrefsName.HaveShowFirstEvaluationPopUp, value);
    }
    #endregion

    #region 声音
    //音乐开关，默认打开
    public static bool MusicSwitchIsOn
    {
        // The default of 1 turns music on for a player who never touched the switch, unlike the
        // flags above, which default to off.
        get { return PlayerPrefs.GetInt(PlayerPrefsName.MusicSwitch, 1) == 1; }
    }

    public static void SetMusicSwitch(bool isOn)
    {
        SetBool(PlayerPrefsName.MusicSwitch, isOn);
    }

    //音效开关，默认打开
    public static bool SoundSwitchIsOn
    {
        get { return PlayerPrefs.GetInt(PlayerPrefsName.SoundSwitch, 1) == 1; }
    }

    public static void SetSoundSwitch(bool isOn)
    {
        SetBool(PlayerPrefsName.SoundSwitch, isOn);
    }
    #endregion

    /// <summary>
    /// Shared by every bool setter: true becomes 1 and false becomes 0, matching the getters' == 1
    /// test.
    /// </summary>
    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }
}
