/*
 * Plays interface sound effects and the cheering background music by passing enum-derived keys to
 * SoundManager, and can defer a sound through UITimerManager's unscaled delays. One instance is
 * created lazily on first access. Build adds a GameObject that survives scene loads and does
 * nothing on later calls.
 */
using UnityEngine;

/// <summary>
/// 界面音效与准备界面的欢呼背景音
/// </summary>
public class UISounds
{
    public enum UISoundType
    {
        BtnClick,
        DialogShow,
        GetItem,
        UseEnergy,
        UpLevel,
        ReadyNarrate,
        Round1,
        Round2,
        Round3,
        Fight,
        Bell,
        KO,
        Applaud
    }

    private const string BGM_CHEER = "BgmCheer";

    private static UISounds _instance = null;
    private static readonly object lylock = new object();
    private GameObject _soundGo;

    public static UISounds Instance
    {
        get
        {
            // The outer test skips the lock once the instance exists. The inner test stops two
            // threads that both saw null from each creating one.
            if (_instance == null)
            {
                lock (lylock)
                {
                    if (_instance == null)
                    {
                        _instance = new UISounds();
                    }
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// 创建放音源的对象（切换场景时保留），已有则不重建
    /// </summary>
    public void Build()
    {
        if (_soundGo != null)
        {
            return;
        }
        _soundGo = new GameObject("UISounds");
        Object.DontDestroyOnLoad(_soundGo);
    }

    /// <summary>
    /// delay 秒后播放（按播放时的音效开关）
    /// </summary>
    public void PlaySound(UISoundType soundType, float delay = 0)
    {
        // A zero or negative delay plays at once. A positive one is queued on unscaled time, so a
        // 1.5 s delay still fires while the game is paused at timeScale 0. The key sent is the
        // enum member's name, so renaming a member changes the key.
        if (delay > 0)
        {
            UITimerManager.Instance.AddDelayInvoke(delay, () => { SoundManager.Instance.PlaySound(soundType.ToString()); });
            return;
        }
        SoundManager.Instance.PlaySound(soundType.ToString());
    }

    public void PlayBgmCheer()
    {
        SoundManager.Instance.PlayMusic(BGM_CHEER);
    }

    public void StopBgmCheer()
    {
        SoundManager.Instance.StopMusic(BGM_CHEER);
    }
}
