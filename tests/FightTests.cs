/*
 * Builds the player actions that fight tests share, and the fight tests that use them. FightTest
 * turns host command strings into steps: starting a ranked or guide match and waiting until the
 * fight is live, silencing the enemy AI, reading a boxer's state and a side's score totals, and
 * landing punches by pressing a key and then touching a hand hitbox to a head hitbox. FightTests
 * uses these steps to check the ready screen, hit counting, guide rewards, the enemy AI's timing,
 * the run-out flow, pause and surrender, and practice mode. Each test calls CreateClub first, so
 * the menu is reachable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a fight test does as the player: start a match, punch, knock out.
/// </summary>
public abstract class FightTest : GameTest
{
    /// <summary>
    /// Read through on every access, so it follows whatever instance exists at the time of the
    /// call, including after a Restart.
    /// </summary>
    protected static CompetitionManager Fight
    {
        get { return CompetitionManager.Instance; }
    }

    protected static SaveDataManager Save
    {
        get { return SaveDataManager.Instance; }
    }

    /// <summary>
    /// A ranked match from the menu, up to round 1 running.
    /// </summary>
    protected void StartMatch()
    {
        // The 8 s wait covers the matchmaking countdown, so the ready dialog is up and accepting
        // taps before its button is clicked.
        Run("click MainMenuDialog/BattleSubDialog/BtnCompetition", "wait 8", "click ReadyDialog/Btn_ClickIn");
        WaitForBattle();
    }

    protected void StartGuideMatch()
    {
        Run("click GuideDialog/Window/Content/BtnStart", "wait 3", "click ReadyDialog/Btn_ClickIn");
        WaitForBattle();
    }

    /// <summary>
    /// 黑幕褪去、回合开始动画播完后开打
    /// </summary>
    protected void WaitForBattle()
    {
        // Steps one frame at a time, at most 600 times, until the fight reports IsBattle. Fight is
        // null-checked before IsBattle is read. Running out of frames does not fail here; the
        // caller's asserts do.
        for (int i = 0; i < 600 && !(Fight != null && Fight.IsBattle); i++)
        {
            Run("frames 1");
        }
    }

    /// <summary>
    /// The enemy's AI neither punches nor guards, so the red boxer moves only on the second layout's keys.
    /// </summary>
    protected static void QuietEnemyAi()
    {
        // Edits each loaded AI entry in place. A MaxValue interval pushes the next AI punch out of
        // reach of any test's waits, and a chance of 0 stops guarding.
        foreach (EnemyAiContent ai in ContentManager.Instance.DicEnemyAiContents.Values)
        {
            ai.PunchInterval = float.MaxValue;
            ai.GuardChance = 0;
        }
    }

    /// <summary>
    /// Looks the object up by scene path and returns its BoxerState, or null through the out
    /// parameter when it has none.
    /// </summary>
    protected static BoxerState Boxer(string name)
    {
        BoxerState state;
        EngineLoop.FindPath(name).TryGetComponent(out state);
        return state;
    }

    /// <summary>
    /// Running totals for one boxer code (blue or red), read fresh from the score manager on each
    /// call.
    /// </summary>
    protected static ScoreData Total(int boxerCode)
    {
        return ScoreCalculManager.Instance.GetTotalScoreData(boxerCode);
    }

    /// <summary>
    /// A left punch (Q blue, U red) whose open fist meets the other's head, then the clips play out.
    /// </summary>
    protected void Punch(string key = "Q", string attacker = "BlueBoxer", string defender = "RedBoxer")
    {
        // The 0.3 s wait lets the punch reach the point where its fist counts, and the touch
        // stands in for the collision. The final 1.2 s lets the punch and reaction clips finish
        // before the next action.
        Run("key " + key, "wait 0.3", "touch " + attacker + "/HitBox_LeftHand " + defender + "/HitBox_Head", "wait 1.2");
    }

    protected void KnockOut(string key = "Q", string attacker = "BlueBoxer", string defender = "RedBoxer")
    {
        BoxerState target = Boxer(defender);
        // Punches until the defender's hp reaches 0. The cap of 40 ends the loop even if hp stops
        // falling; reaching the cap is not asserted here.
        for (int i = 0; i < 40 && target.CurHp > 0; i++)
        {
            Punch(key, attacker, defender);
        }
    }
}

public class FightTests : FightTest
{
    [Fact]
    public void ReadyShowsBothBoxersWithTheStatsTheyFightWithAndATapStartsRoundOne()
    {
        CreateClub();
        // show prints visible UI texts as "path: text" lines, so the asserts search its output for
        // those pairs.
        string shown = Run("click MainMenuDialog/BattleSubDialog/BtnCompetition", "wait 8", "show");
        Assert.Contains("ReadyDialog/PlayerInfo/Txt_Name: " + Save.CurBoxerInfo.CnName, shown);
        Assert.Contains("ReadyDialog/EnemyInfo/Txt_Name: " + Save.CurEnemyName, shown);

        Run("click ReadyDialog/Btn_ClickIn", "wait 5");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        // shown was captured on the ready screen before the fight loaded, so these lines compare
        // the stats the ready screen printed with the hp each boxer actually fights with.
        Assert.Contains("PlayerInfo/VitalityInfo/Txt_Value: <color=#DE542AFF>" + Boxer("BlueBoxer").Hp + "<", shown);
        Assert.Contains("EnemyInfo/VitalityInfo/Txt_Value: <color=#DE542AFF>" + Boxer("RedBoxer").Hp + "<", shown);
        Assert.True(Fight.IsBattle);
        Assert.Equal(1, Fight.CurRound);
        // Early in round 1 the clock must read between 00:50 and 00:59.
        Assert.StartsWith("00:5", EngineLoop.FindPath("UICanvas/BattleDialog/Center/Txt_Time").GetComponent<Text>().text);
        Assert.EndsWith(" 1", EngineLoop.FindPath("UICanvas/BattleDialog/Center/Txt_Round").GetComponent<Text>().text);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void LeftCrossCountsAsAPunchAndOnlyItsOpenFistTakesHpOnceWithTheBarFollowing()
    {
        CreateClub();
        QuietEnemyAi();
        StartGuideMatch();
        BoxerState red = Boxer("RedBoxer");
        // A touch with no punch in progress must do no damage.
        Run("touch BlueBoxer/HitBox_LeftHand RedBoxer/HitBox_Head");
        Assert.Equal(red.Hp, red.CurHp);

        Run("key Q");
        // PunchCount rises on the key press alone, before anything lands.
        Assert.Equal(1, Total(DamageDeciderManager.BLUE_BOXER_CODE).PunchCount);
        Run("wait 0.3", "touch BlueBoxer/HitBox_LeftHand RedBoxer/HitBox_Head");
        float afterHit = red.CurHp;
        // A second contact in the same punch must leave hp unchanged, so one punch yields at most
        // one hit.
        Run("touch BlueBoxer/HitBox_LeftHand RedBoxer/HitBox_Head", "wait 0.1");
        Assert.True(afterHit < red.Hp);
        Assert.Equal(afterHit, red.CurHp);
        Assert.Equal(1, Total(DamageDeciderManager.BLUE_BOXER_CODE).HitCount);
        // The enemy hp bar's fill must equal CurHp / Hp to 3 decimal places.
        Assert.Equal(red.CurHp / red.Hp, EngineLoop.FindPath("UICanvas/BattleDialog/EnemyInfo/Img_Hp").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void GuideMatchWonByKnockoutPaysTheBonusOnceRaisesTheClubAndCompletesTheGuideAndTheNextWinCanDoubleToo()
    {
        CreateClub();
        QuietEnemyAi();
        StartGuideMatch();
        int score = Save.CurClubScore;
        int money = Save.Money;
        KnockOut();
        Assert.True(Fight.IsFinish && Fight.IsBlueWin && Fight.IsKoFinish);

        // Ten seconds covers the post-KO settlement, after which the guide flags, club score, win
        // count and ad flags are set.
        Run("wait 10");
        Assert.True(PlayerPrefsTools.IsCompleteGuide);
        Assert.True(PlayerPrefsTools.OpenedFirstCompetition);
        Assert.True(Save.CurClubScore > score);
        Assert.Equal(1, Save.CurBoxerInfo.WinCount);
        Assert.True(PlayerDataManager.Instance.IsNeedShowFirstCompetitionVip);
        Assert.True(PlayerDataManager.Instance.IsNeedShowInterstitialWhenWin);
        Assert.True(PlayerDataManager.Instance.HaveVideoAdAwardDouble);

        int win = PlayerDataManager.Instance.CompetitionWinMoney;
        Assert.True(win > 0);
        // Each button is clicked twice. The money check shows the second settlement click pays
        // nothing more, and that two video clicks add the win sum once more, doubling it but not
        // tripling it.
        Run("click SettlementDialog/Btn_ClickIn", "click SettlementDialog/Btn_ClickIn", "wait 1");
        Assert.Equal(money + win, Save.Money);
        Run("click BonusDialog/Window/Content/BtnWatchVideos", "click BonusDialog/Window/Content/BtnWatchVideos");
        Assert.Equal(money + 2 * win, Save.Money);
        // After the bonus dialog closes, the menu's status line must show the doubled money.
        string shown = Run("click BonusDialog/Window/Content/BtnOk", "click BonusDialog/Window/Content/BtnOk", "wait 2", "show");
        Assert.Contains("[MainMenuDialog]", shown);
        Assert.Contains("money " + (money + 2 * win), shown);

        // 下一场再赢，翻倍按钮又能按
        StartMatch();
        KnockOut();
        Run("wait 10", "click SettlementDialog/Btn_ClickIn", "click SettlementDialog/Btn_ClickIn", "wait 1");
        // Money is read after the second settlement, so the next assert measures only the video
        // reward.
        money = Save.Money;
        Run("click BonusDialog/Window/Content/BtnWatchVideos");
        Assert.Equal(money + PlayerDataManager.Instance.CompetitionWinMoney, Save.Money);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void EnemyAiPunchesInRoundOneWithNoKeyPressedAndStopsWhilePausedOrOfferingMoreTime()
    {
        // Here the AI keeps its table settings, so red punches without any key being pressed.
        CreateClub();
        StartMatch();
        Run("wait 10");
        int punches = Total(DamageDeciderManager.RED_BOXER_CODE).PunchCount;
        Assert.True(punches > 0);

        // While paused for 10 s, red's punch count must not move.
        Run("click BattleDialog/Btn_Pause", "wait 10");
        Assert.Equal(punches, Total(DamageDeciderManager.RED_BOXER_CODE).PunchCount);

        // 10 s before the pause plus 52 s after it outlasts the round clock, which brings up the
        // add-time dialog. Red's count must then stay frozen while that dialog is shown.
        Run("click PauseDialog/BtnClose", "wait 52");
        Assert.True(AddTimeDialog.Instance.IsVisble);
        punches = Total(DamageDeciderManager.RED_BOXER_CODE).PunchCount;
        Run("wait 10");
        Assert.Equal(punches, Total(DamageDeciderManager.RED_BOXER_CODE).PunchCount);
    }

    [Fact]
    public void RunOutOffersMoreTimeOnceThenTheScoreboardLeadsToRoundTwo()
    {
        CreateClub();
        StartMatch();
        int money = Save.Money;
        // 61 s outlasts round 1's clock, so the fight stops and offers more time.
        Run("wait 61");
        Assert.True(AddTimeDialog.Instance.IsVisble);
        Assert.False(Fight.IsBattle);

        // Buying more time costs AddTimeForMoney and resumes the fight with a 30 s clock; 29 to 30
        // allows for frames already run.
        Run("click AddTimeDialog/Window/Content/_btnResurgence");
        Assert.Equal(money - PlayerDataManager.Instance.AddTimeForMoney, Save.Money);
        Assert.True(Fight.IsBattle);
        Assert.InRange(Fight.CurCountDown, 29f, 30f);

        // 34 s outlasts the added 30 s. This time no add-time offer appears, and the round 1
        // scoreboard shows the text for id 1008010 followed by the round number.
        string shown = Run("wait 34", "show");
        Assert.False(AddTimeDialog.Instance.IsVisble);
        Assert.Contains("SettlementDialog/Center/Txt_Round: " + LanguageManager.Instance.GetValue(1008010) + " 1", shown);
        Assert.False(Fight.IsFinish);

        // Tapping the scoreboard leads into round 2 without ending the match.
        Run("click SettlementDialog/Btn_ClickIn");
        WaitForBattle();
        Assert.Equal(2, Fight.CurRound);
        Assert.True(Fight.IsBattle);
    }

    [Fact]
    public void PauseFreezesTheFightResumeGoesOnAndSurrenderLoses()
    {
        CreateClub();
        StartMatch();
        int score = Save.CurClubScore;
        Run("click BattleDialog/Btn_Pause");
        // While paused, neither the clock nor the punch count may move, even with Q pressed.
        float countDown = Fight.CurCountDown;
        Run("key Q", "wait 1");
        Assert.Equal(countDown, Fight.CurCountDown);
        Assert.Equal(0, Total(DamageDeciderManager.BLUE_BOXER_CODE).PunchCount);

        // After the pause closes, the same Q counts as a punch and the clock runs again.
        Run("click PauseDialog/BtnClose", "key Q", "wait 1");
        Assert.True(Fight.CurCountDown < countDown);
        Assert.Equal(1, Total(DamageDeciderManager.BLUE_BOXER_CODE).PunchCount);

        // Surrender goes through the pause dialog's exit switch and a confirmation. It must count
        // as a played and lost match, lower the club score, and leave the time scale at 1 even
        // though it was triggered from a paused fight.
        string shown = Run("click BattleDialog/Btn_Pause", "click PauseDialog/ExitSwitch/BtnSwitch",
            "click MakeSureDialog/Window/Content/BtnYes", "wait 2", "show");
        Assert.Contains("[MainMenuDialog]", shown);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Save.CurClubScore < score);
        Assert.Equal(1, Save.CurBoxerInfo.TotalCount);
        Assert.Equal(0, Save.CurBoxerInfo.WinCount);
    }

    [Fact]
    public void PracticeFightsWithoutAClockAndSettlesNothing()
    {
        CreateClub();
        QuietEnemyAi();
        string before = Run("show");
        // Practice starts straight from the menu. The clock is read once so the test can show that
        // a whole knockout leaves it unchanged.
        Run("click MainMenuDialog/BattleSubDialog/BtnPractice", "wait 3");
        Assert.Equal(CompetitionType.Practice, Fight.CompetionType);
        float countDown = Fight.CurCountDown;
        KnockOut();
        Assert.Equal(countDown, Fight.CurCountDown);

        string shown = Run("wait 2", "show");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // Everything printed from the last "money" onward must match the text from before
        // practice, so money, energy and club are untouched.
        Assert.Equal(before.Substring(before.LastIndexOf("money")), shown.Substring(shown.LastIndexOf("money")));
        // No match is recorded, and practice does not complete the guide or open the first
        // competition.
        Assert.Equal(0, Save.CurBoxerInfo.TotalCount);
        Assert.False(PlayerPrefsTools.IsCompleteGuide);
        Assert.False(PlayerPrefsTools.OpenedFirstCompetition);
    }
}
