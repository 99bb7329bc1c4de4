/*
 * Pause menu with sound, music and exit switches. AfterShow shows an interstitial ad, writes the
 * localized labels, picks the exit label from the current competition type and redraws both on/off
 * labels. The music and sound buttons flip a saved switch through PlayerPrefsTools, then redraw
 * their label from SoundManager. The close button resumes the game, calls SwitchEasyTouch(true) if
 * a competition has started, and hides the menu. The exit button leaves at once in Practice. In a
 * General match it first asks for confirmation and surrenders only through the confirm callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 暂停界面
/// </summary>
public class PauseDialog : BaseDialog<PauseDialog>
{
    #region Properties

    private Text _txtPauaseTitle;
    private Text _txtSoundTitle;
    private Text _txtMusicTitle;
    private Text _txtExitGameTitle;
    private MultiImageButton _btnExitGame;
    private MultiImageButton _btnMusic;
    private MultiImageButton _btnSound;
    private Text _txtBtnExitGame;
    private Text _txtBtnMusic;
    private Text _txtBtnSound;
    private Button _btnClose;
    #endregion

    #region Overrided methods

    /// <summary>
    /// Every lookup uses a fixed path under PanelTran. Each lambda passes its own button, so the
    /// two dispatchers can tell the buttons apart by reference.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _txtPauaseTitle = PanelTran.Find("TxtTitle").GetComponent<Text>();//标题
        _txtSoundTitle = PanelTran.Find("SoundSwitch/TxtName").GetComponent<Text>();//音效
        _txtMusicTitle = PanelTran.Find("MusicSwitch/TxtName").GetComponent<Text>();//音乐
        _txtExitGameTitle = PanelTran.Find("ExitSwitch/TxtName").GetComponent<Text>();//主界面
        _btnMusic = PanelTran.Find("MusicSwitch/BtnSwitch").GetComponent<MultiImageButton>();
        _btnExitGame = PanelTran.Find("ExitSwitch/BtnSwitch").GetComponent<MultiImageButton>();
        _btnSound = PanelTran.Find("SoundSwitch/BtnSwitch").GetComponent<MultiImageButton>();
        _txtBtnExitGame = PanelTran.Find("ExitSwitch/BtnSwitch/TxtSwitch").GetComponent<Text>();
        _txtBtnMusic = PanelTran.Find("MusicSwitch/BtnSwitch/TxtSwitch").GetComponent<Text>();
        _txtBtnSound = PanelTran.Find("SoundSwitch/BtnSwitch/TxtSwitch").GetComponent<Text>();
        _btnClose = PanelTran.Find("BtnClose").GetComponent<Button>();
        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
        _btnExitGame.onClick.AddListener(() => { OnMultBtnClick(_btnExitGame); });
        _btnMusic.onClick.AddListener(() => { OnMultBtnClick(_btnMusic); });
        _btnSound.onClick.AddListener(() => { OnMultBtnClick(_btnSound); });

    }

    public override void AfterShow()
    {
        base.AfterShow();
        YunBuAdManager.Instance.ShowInterstitial("pause", false, null);
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        _txtMusicTitle.text = LanguageManager.Instance.GetValue(1010003);
        _txtSoundTitle.text = LanguageManager.Instance.GetValue(1010002);
        _txtPauaseTitle.text = LanguageManager.Instance.GetValue(1010001);
        _txtExitGameTitle.text = LanguageManager.Instance.GetValue(1010004);
        // For competition types other than General and Practice, the exit label keeps whatever
        // text it held before.
        switch (CompetitionManager.Instance.CompetionType)
        {
            case CompetitionType.General:
                _txtBtnExitGame.text = LanguageManager.Instance.GetValue(1010005);
                break;
            case CompetitionType.Practice:
                _txtBtnExitGame.text = LanguageManager.Instance.GetValue(1010009);
                break;
        }
        // Both switch labels are rebuilt on each show, so a change made while the menu was hidden
        // appears when it reopens.
        ShowSoundSwitch();
        ShowMusicSwitch();
    }
    public override void AfterHide()
    {
        base.AfterHide();
    }
    #endregion

    #region Private methods
    private void ShowMusicSwitch()
    {
        if (SoundManager.Instance.MusicIsOn)
        {
            SetSwitchText(_txtBtnMusic, true);
        }
        else
        {
            SetSwitchText(_txtBtnMusic, false);
        }
    }
    private void ShowSoundSwitch()
    {
        if (SoundManager.Instance.SoundIsOn)
        {
            SetSwitchText(_txtBtnSound, true);
        }
        else
        {
            SetSwitchText(_txtBtnSound, false);
        }
    }
    /// <summary>
    /// 设置开关文字
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="isOn"></param>
    private void SetSwitchText(Text txt, bool isOn)
    {
        if (isOn)
        {
            txt.text = LanguageManager.Instance.GetValue(1010006);
        }
        else
        {
            txt.text = LanguageManager.Instance.GetValue(1010007);
        }
    }
    /// <summary>
    /// Toggles the stored switch and redraws the label. The redraw reads SoundManager.MusicIsOn,
    /// not PlayerPrefsTools, so the label matches the new setting only if SoundManager follows the
    /// stored switch.
    /// </summary>
    private void SwitchMusic()
    {
        if (PlayerPrefsTools.MusicSwitchIsOn)
        {
            PlayerPrefsTools.SetMusicSwitch(false);
        }
        else
        {
            PlayerPrefsTools.SetMusicSwitch(true);
        }
        ShowMusicSwitch();
    }
    /// <summary>
    /// Same toggle for sound effects, with the label read from SoundManager.SoundIsOn.
    /// </summary>
    private void SwitchSound()
    {
        if (PlayerPrefsTools.SoundSwitchIsOn)
        {
            PlayerPrefsTools.SetSoundSwitch(false);
        }
        else
        {
            PlayerPrefsTools.SetSoundSwitch(true);
        }
        ShowSoundSwitch();
    }
    #endregion
    #region Event Handlers
    private void OnBtnClick(Button btn)
    {
        if (btn == _btnClose)
        {
            // SwitchEasyTouch(true) is called only while a competition is running. When none has
            // started, closing just resumes the game and hides the menu.
            UtilsTools.ResumeGame();
            if (CompetitionManager.Instance.IsStart)
            {
                CompetitionManager.Instance.SwitchEasyTouch(true);
            }
            Hide();
        }
    }
    private void OnMultBtnClick(MultiImageButton btn)
    {
        if (btn == _btnExitGame)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            // Only Practice and General are handled. For any other type, the click plays the sound
            // and does nothing else.
            switch (CompetitionManager.Instance.CompetionType)
            {
                case CompetitionType.Practice:
                    BackMainMenu();
                    break;
                case CompetitionType.General:
                    string des = LanguageManager.Instance.GetValue(1010008);
                    // Surrender is the confirm callback and the cancel callback is null. Declining
                    // therefore only closes the confirmation box and leaves this pause menu as it
                    // is.
                    BaseDialog<MakeSureDialog>.Instance.SetMakeSureText(des, Surrender, null);
                    break;
            }
        }
        else if (btn == _btnMusic)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            SwitchMusic();
        }
        else if (btn == _btnSound)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            SwitchSound();
        }
    }

    /// <summary>
    /// 认输（返回主界面，模拟一场战斗）
    /// </summary>
    private void Surrender()
    {
        // Records the surrender and a simulated club battle before requesting the main menu scene,
        // then calls ResumeGame. BackMainMenu follows the same order after its own scene request.
        CompetitionManager.Instance.Surrender();
        SaveDataManager.Instance.SimulateClubBattle();
        SceneMoudle.SceneManager.Instance.LoadSceneByIndex(SceneIndex.MainMenu);
        UtilsTools.ResumeGame();
    }
    /// <summary>
    /// 返回主界面
    /// </summary>
    private void BackMainMenu()
    {
        // The Practice exit records no surrender and no simulated battle.
        SceneMoudle.SceneManager.Instance.LoadSceneByIndex(SceneIndex.MainMenu);
        UtilsTools.ResumeGame();
    }
    #endregion
}
