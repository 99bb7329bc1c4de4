/*
 * Singleton that records requested sound and music names instead of playing audio. The switch
 * properties read PlayerPrefs on every call, so toggling a switch affects the next request at
 * once. PlayedNames exposes the live list, so callers can read or change it.
 */
using System.Collections.Generic;

/// <summary>
/// 声音开关与播放记录。这里不出声：开关打开时播放的名字记入 PlayedNames；
/// 开关关着时什么也不播。
/// </summary>
public class SoundManager
{
    private static SoundManager _instance = null;
    private static readonly object lylock = new object();

    private List<string> _playedNames = new List<string>();

    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (lylock)
                {
                    if (_instance == null)
                    {
                        _instance = new SoundManager();
                    }
                }
            }
            return _instance;
        }
    }

    //音乐开关
    public bool MusicIsOn
    {
        get
        {
            return PlayerPrefsTools.MusicSwitchIsOn;
        }
    }

    //音效开关
    public bool SoundIsOn
    {
        get
        {
            return PlayerPrefsTools.SoundSwitchIsOn;
        }
    }

    /// <summary>
    /// 播放过的音效和音乐（按顺序）
    /// </summary>
    public List<string> PlayedNames
    {
        get
        {
            return _playedNames;
        }
    }

    public void PlaySound(string name)
    {
        if (!SoundIsOn)
        {
            return;
        }
        // Names are appended in request order with repeats kept; nothing here removes entries.
        _playedNames.Add(name);
    }

    public void PlayMusic(string name)
    {
        if (!MusicIsOn)
        {
            return;
        }
        _playedNames.Add(name);
    }

    //这里不出声，停止时无事可做
    public void StopMusic(string name)
    {
    }
}
