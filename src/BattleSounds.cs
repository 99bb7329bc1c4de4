/// <summary>
/// 比赛中的背景音乐
/// </summary>
public class BattleSounds
{
    /// <summary>
    /// Member names are passed to SoundManager as music names, so they must match its music
    /// entries.
    /// </summary>
    public enum BattleSoundType
    {
        BGM_RoundEnd,
        BGM_Settle
    }

    private static BattleSounds _instance = null;
    private static readonly object lylock = new object();

    /// <summary>
    /// Lazily created, with a double-checked lock so that only one instance is made even when the
    /// first accesses are concurrent.
    /// </summary>
    public static BattleSounds Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (lylock)
                {
                    if (_instance == null)
                    {
                        _instance = new BattleSounds();
                    }
                }
            }
            return _instance;
        }
    }

    public void PlaySound(BattleSoundType soundType)
    {
        SoundManager.Instance.PlayMusic(soundType.ToString());
    }

    public void StopSound(BattleSoundType soundType)
    {
        SoundManager.Instance.StopMusic(soundType.ToString());
    }
}
