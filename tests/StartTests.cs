/*
 * Checks that the first start shows the welcome dialog, and that after CreateClub and Restart the
 * main menu opens directly with the club's money, energy and level kept.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartShowsWelcomeThenClubCreationKeepsMoneyAndEnergyAcrossRestart()
    {
        string shown = Run("wait 3", "show");
        Assert.Contains("WelcomeDialog/WelcomWindow/Content/TxtTitle", shown);
        Assert.DoesNotContain("[MainMenuDialog]", shown);

        CreateClub();
        Restart();
        shown = Run("wait 3", "show");
        Assert.Contains("[MainMenuDialog]", shown);
        Assert.DoesNotContain("[WelcomeDialog]", shown);
        Assert.Contains("money 300 | energy 10 | club Tigers level 1", shown);
    }
}
