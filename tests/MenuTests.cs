/*
 * Drives the menu through host commands and checks what the player sees and what each step costs.
 * It covers welcome and club creation, a tab's animation and input blocking, the sound and music
 * switches, the match countdown and the ready dialog, leaving during matchmaking, the money check
 * before a match, the guide match and the rating reward. Group returns the CanvasGroup at a path
 * under UICanvas, or null when there is none, and its blocksRaycasts flag tells which window takes
 * input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The main menu, its animations, options, match and ready flow, the guide and the rating reward.
/// </summary>
public class MenuTests : GameTest
{
    private static CanvasGroup Group(string path)
    {
        CanvasGroup group;
        EngineLoop.FindPath("UICanvas/" + path).TryGetComponent(out group);
        return group;
    }

    [Fact]
    public void FirstStartRefusesAnEmptyClubNameThenLandsOnTheMenu()
    {
        Run("wait 2", "click WelcomeDialog/WelcomWindow/Content/BtnNext", "wait 3");
        // Next is clicked with the name field untouched. The create window must keep taking input,
        // the recruit window must stay blocked, and no club may be saved.
        Run("click WelcomeDialog/CreateClubWindow/Content/BtnNext", "wait 3");
        Assert.True(Group("WelcomeDialog/CreateClubWindow").blocksRaycasts);
        Assert.False(Group("WelcomeDialog/RecruitWindow").blocksRaycasts);
        Assert.False(SaveDataManager.Instance.IsCreatedClub);

        CreateClub();
        string shown = Run("show");
        Assert.Contains("[MainMenuDialog]", shown);
        Assert.DoesNotContain("[WelcomeDialog]", shown);
        // A new club starts with 300 money and 10 energy at level 1.
        Assert.Contains("money 300 | energy 10 | club Tigers level 1", shown);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void GloveTabPlaysShopInAndUnblocksInputWhenTheClipEventFires()
    {
        CreateClub();
        Animation anim;
        EngineLoop.FindPath("UICanvas/MainMenuDialog").TryGetComponent(out anim);

        // Right after the click, the shop-in clip plays and both the blocking panel and the battle
        // tab block input.
        Run("click MainMenuDialog/Top/BtnGloves");
        Assert.True(anim.IsPlaying("UI_MainMenu_Shop_In"));
        Assert.True(Group("MainMenuDialog/SubDialogBlocking").blocksRaycasts);
        Assert.True(Group("MainMenuDialog/BattleSubDialog").blocksRaycasts);

        // After the 1.1 s clip, neither blocks any longer and the glove list is filled.
        string shown = Run("wait 1.1", "show");
        Assert.False(Group("MainMenuDialog/SubDialogBlocking").blocksRaycasts);
        Assert.False(Group("MainMenuDialog/BattleSubDialog").blocksRaycasts);
        Assert.Contains("InfoSubDialog/ItemPanel/Viewport/Content/GlovesItem/TxtName: 新手拳套", shown);
        Assert.Contains("InfoSubDialog/ItemPanel/Viewport/Content/GlovesItem/TxtName: 僵尸拳套", shown);
    }

    [Fact]
    public void SoundSwitchFlipsItsLabelAndSoundsAskedForWhileOffAreNotPlayed()
    {
        CreateClub();
        Run("click MainMenuDialog/Top/BtnSetting");
        Assert.Contains("SoundSwitch/BtnSwitch/TxtSwitch: 开", Run("show"));

        Run("click MainMenuDialog/OptionSubDialog/SoundSwitch/BtnSwitch");
        Assert.Contains("SoundSwitch/BtnSwitch/TxtSwitch: 关", Run("show"));
        // PlayedNames records each sound that is played, so comparing its count before and after
        // shows whether a sound went through.
        int played = SoundManager.Instance.PlayedNames.Count;
        Run("click MainMenuDialog/OptionSubDialog/SoundSwitch/BtnSwitch");
        // 关着时点击的按钮音不播，打开后的才播
        Assert.Equal(played, SoundManager.Instance.PlayedNames.Count);
        Assert.Contains("SoundSwitch/BtnSwitch/TxtSwitch: 开", Run("show"));
        Run("click MainMenuDialog/OptionSubDialog/MusicSwitch/BtnSwitch");
        // The click on the music switch, made with sound back on, must be the first new entry.
        Assert.Equal("BtnClick", SoundManager.Instance.PlayedNames[played]);

        // 音乐关掉后，要播的背景音乐也不播
        Assert.Contains("MusicSwitch/BtnSwitch/TxtSwitch: 关", Run("show"));
        played = SoundManager.Instance.PlayedNames.Count;
        // PlayBGMMainMenu is called directly, so the check does not depend on a scene change.
        MainMenuSounds.Instance.PlayBGMMainMenu();
        Assert.Equal(played, SoundManager.Instance.PlayedNames.Count);
    }

    [Fact]
    public void MatchCountsDownThenTheReadyButtonLoadsTheFightOnlyAfterItsInAnimation()
    {
        CreateClub();
        Run("click MainMenuDialog/BattleSubDialog/BtnCompetition", "wait 2");
        string shown = Run("show");
        // Two seconds in, the expected-time text reads 00:02 and no ready dialog exists yet.
        Assert.Contains("MatchDialog/Window/ImgCircle/TxtExpectedTime: 预计等待  00:02", shown);
        Assert.DoesNotContain("[ReadyDialog]", shown);

        // Steps one frame at a time, at most 400 times, until the ready dialog shows.
        for (int i = 0; i < 400 && !ReadyDialog.Instance.IsVisble; i++)
        {
            Run("frames 1");
        }
        Assert.True(ReadyDialog.Instance.IsVisble);
        // By then the match has cost 50 money and 1 energy (300 to 250, 10 to 9).
        Assert.Contains("money 250 | energy 9", Run("show"));
        // A tap while the dialog's in-animation plays is answered with "ignored", and the scene
        // stays at index 2.
        Assert.Contains("ignored", Run("click ReadyDialog/Btn_ClickIn", "wait 2"));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        // Once the animation is done, the same tap is accepted and the scene becomes index 3
        // within 1.5 s.
        Assert.DoesNotContain("ignored", Run("click ReadyDialog/Btn_ClickIn"));
        Run("wait 1.5");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LeavingTheMatchDuringTheCountdownTakesNoCost()
    {
        CreateClub();
        // Leaving 1 s into the countdown and then waiting past the point where the ready dialog
        // would appear must leave money and energy at their starting values.
        Run("click MainMenuDialog/BattleSubDialog/BtnCompetition", "wait 1", "click MatchDialog/Window/BtnExit", "wait 6");
        string shown = Run("show");
        Assert.DoesNotContain("[MatchDialog]", shown);
        Assert.DoesNotContain("[ReadyDialog]", shown);
        Assert.Contains("money 300 | energy 10", shown);
    }

    [Fact]
    public void CompetitionWithTooLittleMoneyShowsTheTipAndOpensNoMatch()
    {
        CreateClub();
        // 300 minus 260 leaves 40, which is below the 50 that the test above shows a match costs.
        SaveDataManager.Instance.CutMoney(260);
        string shown = Run("click MainMenuDialog/BattleSubDialog/BtnCompetition", "show");
        Assert.Contains("TipsDialog/Window/Content/TxtDes", shown);
        Assert.DoesNotContain("[MatchDialog]", shown);
        Assert.Contains("money 40 | energy 10", shown);
    }

    [Fact]
    public void GuideLeadsTheFirstMatchAgainstTheGuideEnemyWithoutCost()
    {
        CreateClub();
        Assert.Contains("[GuideDialog]", Run("show"));
        // The guide match charges nothing, uses enemy AI config 1000, and gives the enemy a
        // vitality between 80 and 100.
        Run("click GuideDialog/Window/Content/BtnStart", "wait 1.5");
        string shown = Run("show");
        Assert.Contains("[ReadyDialog]", shown);
        Assert.DoesNotContain("[GuideDialog]", shown);
        Assert.Contains("money 300 | energy 10", shown);
        Assert.Equal(1000, SaveDataManager.Instance.CurEnemyAiConfigId);
        Assert.InRange(SaveDataManager.Instance.EnemyVit, 80, 100);

        Run("click ReadyDialog/Btn_ClickIn", "wait 1.5");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RatingRewardIsEarnedOnceByLeavingAndReturningToTheApp()
    {
        CreateClub();
        Run("click MainMenuDialog/FiveStarWind/BtnFiveStar", "wait 1.5", "click EvaluationDialog/Window/Content/BtnYes");
        // 没有先失去焦点，回到前台不算
        Run("focus true");
        Assert.Equal(300, SaveDataManager.Instance.Money);

        // Only losing focus and then regaining it pays the 1000 (300 to 1300). Afterwards the
        // evaluation dialog and the five-star window are gone.
        Run("focus false", "focus true");
        Assert.Equal(1300, SaveDataManager.Instance.Money);
        Assert.True(PlayerPrefsTools.HaveGetEvaluationAward);
        string shown = Run("show");
        Assert.DoesNotContain("[EvaluationDialog]", shown);
        Assert.DoesNotContain("FiveStarWind", shown);
        Assert.Empty(EngineLoop.Errors);
    }
}
