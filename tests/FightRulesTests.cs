/*
 * Plays guide and ranked matches through host commands and checks fight rules from the outside. It
 * covers the damage a held guard or a dodge lets through compared with an open head hit, the enemy
 * AI's guard during a blue punch, the single revival offered after the player is knocked out, and
 * the points decision after the third round. Every test first creates a club and calls
 * QuietEnemyAi, so the only punches thrown are the ones the test presses and touches in.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The fight's rules: damage under guard and dodge, the player's knockout, points after the last round.
/// </summary>
public class FightRulesTests : FightTest
{
    /// <summary>
    /// The open hit measured first is the yardstick: a guarded hit must cost more than 0.01 hp and
    /// at most half of that. HitCount ends at 2 because the guarded hit still counts as a hit,
    /// while the dodged punch does not.
    /// </summary>
    [Fact]
    public void HeldGuardTakesLessAndScoresNothingWhileADodgeTakesNone()
    {
        CreateClub();
        QuietEnemyAi();
        StartGuideMatch();
        BoxerState blue = Boxer("BlueBoxer");
        Punch("U", "RedBoxer", "BlueBoxer");
        // The damage of one unguarded head hit, measured from full hp.
        float open = blue.Hp - blue.CurHp;

        Run("hold Space");
        Assert.Equal(MontionState.Guard, blue.GetComponent<BoxerAnimInFight>().CurMontionState);
        float before = blue.CurHp;
        Punch("U", "RedBoxer", "BlueBoxer");
        float guarded = before - blue.CurHp;
        Assert.InRange(guarded, 0.01f, open / 2);
        // Releasing the guard and waiting lets the boxer leave the guard state before the dodge
        // key is pressed.
        Run("release Space", "wait 0.2");

        before = blue.CurHp;
        // X is pressed just before the red punch, so the dodge is already under way when the fist
        // touches the head, and hp must not move at all.
        Run("key X");
        Punch("U", "RedBoxer", "BlueBoxer");
        Assert.Equal(before, blue.CurHp);
        Assert.Equal(2, Total(DamageDeciderManager.RED_BOXER_CODE).HitCount);
        // 只有未防住的头部命中得分（2分）
        Assert.Equal(2, Total(DamageDeciderManager.RED_BOXER_CODE).Score);
    }

    /// <summary>
    /// QuietEnemyAi has set every AI's guard chance to 0, so the guide entry is raised to 100
    /// afterwards, which makes the guard certain and the test repeatable.
    /// </summary>
    [Fact]
    public void EnemyAiGuardsWithItsChanceWhileTheBluePunchLastsThenOpensUp()
    {
        CreateClub();
        QuietEnemyAi();
        UtilsTools.FindEnemyAiContent((int)UtilsTools.EnemyAiIdGlobal.GUIDE).GuardChance = 100;
        StartGuideMatch();
        BoxerAnimInFight red = Boxer("RedBoxer").GetComponent<BoxerAnimInFight>();
        // 0.3 s into the blue Q punch, the red boxer must already be guarding.
        Run("key Q", "wait 0.3");
        Assert.Equal(MontionState.Guard, red.CurMontionState);

        // After another 1.2 s the punch has played out and red must be back to Idle.
        Run("wait 1.2");
        Assert.Equal(MontionState.Idle, red.CurMontionState);
    }

    [Fact]
    public void PlayerKnockedOutInAMatchIsOfferedARevivalOnceThenLoses()
    {
        CreateClub();
        QuietEnemyAi();
        StartMatch();
        BoxerState blue = Boxer("BlueBoxer");
        // U is red's key here, so red knocks out the blue player.
        KnockOut("U", "RedBoxer", "BlueBoxer");
        // The first knockout pauses the fight and offers the revival dialog instead of ending the
        // match.
        Assert.True(ResurgenceDialog.Instance.IsVisble);
        Assert.False(Fight.IsFinish);
        Assert.False(Fight.IsBattle);

        // Taking the revival must restore full hp, resume the battle and leave the time scale at
        // 1.
        Run("click ResurgenceDialog/Window/Content/_btnResurgence");
        Assert.Equal(blue.Hp, blue.CurHp);
        Assert.True(Fight.IsBattle);
        Assert.Equal(1f, Time.timeScale);

        // A second knockout ends the match as a KO loss without offering the dialog again.
        KnockOut("U", "RedBoxer", "BlueBoxer");
        Assert.True(Fight.IsFinish && Fight.IsKoFinish);
        Assert.False(Fight.IsBlueWin);
        Assert.False(ResurgenceDialog.Instance.IsVisble);
    }

    [Fact]
    public void AfterTheLastRoundThePointsDecide()
    {
        CreateClub();
        QuietEnemyAi();
        StartMatch();
        int score = Save.CurClubScore;
        // One scored blue punch in round 1 gives the player the points lead, and with the AI quiet
        // no other punch is thrown.
        Punch();
        // Waiting 61 s outlasts round 1's clock. The add-time offer is then declined, the
        // scoreboard is tapped to start round 2, and waiting 66 s runs round 2 out while its
        // scoreboard is still up.
        Run("wait 61", "click AddTimeDialog/Window/Content/_btnExit", "wait 3", "click SettlementDialog/Btn_ClickIn", "wait 66");
        Assert.Equal(2, Fight.CurRound);
        Assert.False(Fight.IsFinish);

        // When round 3 runs out, the match ends on points in blue's favour, not by knockout.
        Run("click SettlementDialog/Btn_ClickIn", "wait 66");
        Assert.Equal(3, Fight.CurRound);
        Assert.True(Fight.IsFinish && Fight.IsBlueWin);
        Assert.False(Fight.IsKoFinish);
        // The club points and the win count are settled a few seconds after the finish.
        Run("wait 8");
        Assert.True(Save.CurClubScore > score);
        Assert.Equal(1, Save.CurBoxerInfo.WinCount);
    }
}
