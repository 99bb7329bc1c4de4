/// <summary>
/// 主菜单背景音乐
/// </summary>
public class MainMenuSounds
{
    private const string BGM_MAIN_MENU = "BGMMainMenu";

    private static MainMenuSounds _instance = null;
    private static readonly object lylock = new object();

    public static MainMenuSounds Instance
    {
        get
        {
            // Double-checked lock: the outer check skips locking once the instance exists, and the
            // inner one stops two threads that both saw null from making two instances.
            if (_instance == null)
            {
                lock (lylock)
                {
                    if (_instance == null)
                    {
                        _instance = new MainMenuSounds();
                    }
                }
            }
            return _instance;
        }
    }

    public void PlayBGMMainMenu()
    {
        // Goes through SoundManager, which records nothing while the music switch is off.
        SoundManager.Instance.PlayMusic(BGM_MAIN_MENU);
    }

    public void StopBgm()
    {
        SoundManager.Instance.StopMusic(BGM_MAIN_MENU);
    }
}
