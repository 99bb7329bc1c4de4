/*
 * Drives the main menu through scripted Run commands to check video ad rewards, purchases, remote
 * switches and redeem codes against save data and the calls recorded by LorroFenAdManager. Every
 * test starts with CreateClub, which leaves 300 money. UseSettings, where a test uses it, writes
 * the switch file and points BOXING_SDK_SETTINGS at it before the club is created. Run's text is
 * empty when no command was ignored and holds an "ignored: ..." line for a command it ignored, so
 * asserts on that text show which buttons were live. Restart checks that limits and payments
 * persist.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 3: ads, billing and remote switches as the player meets them on the main menu.
/// </summary>
public class SdkTests : GameTest
{
    /// <summary>
    /// Kept in one constant so the exact ignored-line assert matches the command that was sent.
    /// </summary>
    private const string AdvMoney = "AdvDialog/Window/Content/BtnMoneyVideos";

    /// <summary>
    /// Points the SDK stand-ins at this test's own settings file.
    /// </summary>
    private void UseSettings(bool payEstimate, bool videoReady)
    {
        // The file lives in the test's DataDir, and CreateDirectory does nothing if that directory
        // already exists.
        string path = Path.Combine(DataDir, "sdk.json");
        Directory.CreateDirectory(DataDir);
        // Only pay_estimate and videoReady vary; the other three switches are always written as
        // true.
        File.WriteAllText(path, "{\"switches\":{\"pay_estimate\":" + (payEstimate ? "true" : "false")
            + ",\"incentive_ad\":true,\"showMarket\":true,\"kefu\":true},\"videoReady\":" + (videoReady ? "true" : "false") + "}");
        // The environment variable is process-wide, so it stays set for anything in this process
        // that reads it later.
        Environment.SetEnvironmentVariable("BOXING_SDK_SETTINGS", path);
    }

    /// <summary>
    /// The energy tip's "go" button opens the advertisement dialog.
    /// </summary>
    private string OpenAdvAndWatchMoneyVideo()
    {
        // The chain goes: energy tip, confirm, wait, money video, wait 2. The exact assert after
        // the second call shows that the video click is the step that gets ignored once the day's
        // reward is used.
        return Run("click MainMenuDialog/Top/EnergyInfo/BtnAddEnergy", "click TipsDialog/Window/Content/BtnOk", "wait 1",
            "click " + AdvMoney, "wait 2");
    }

    [Fact]
    public void WatchingTheCoinOrEnergyVideoPaysItOnceADay()
    {
        CreateClub();
        // First watch: nothing is ignored and money goes from 300 to 500.
        Assert.Equal("", OpenAdvAndWatchMoneyVideo());
        Assert.Equal(500, SaveDataManager.Instance.Money);

        // Same day: the money video click is the only ignored command, and money stays 500.
        Assert.Equal("ignored: click " + AdvMoney + Environment.NewLine, OpenAdvAndWatchMoneyVideo());
        // 能量视频给的是能量，不是金币
        int energy = SaveDataManager.Instance.Energy;
        Run("click AdvDialog/Window/Content/BtnEnergyVideos", "wait 2");
        Assert.Equal(energy + 3, SaveDataManager.Instance.Energy);
        Assert.Equal(500, SaveDataManager.Instance.Money);
        // The daily limit survives a restart.
        Restart();
        Run("wait 2");
        Assert.Contains("ignored", OpenAdvAndWatchMoneyVideo());
        Assert.Equal(500, SaveDataManager.Instance.Money);

        // 记录改到昨天：新的一天又能看一次
        JsonSaveData data = SaveDataManager.Instance.JsonSaveData;
        // The record keeps only the year, month and day. Moving it back one day and saving before
        // Restart makes the next watch pay 200 again, taking money from 500 to 700.
        DateTime yesterday = DateTime.Now.AddDays(-1);
        data.VideoAdAwardMoneyRecordYear = yesterday.Year;
        data.VideoAdAwardMoneyRecordMonth = yesterday.Month;
        data.VideoAdAwardMoneyRecordDay = yesterday.Day;
        SaveDataManager.Instance.Save();
        Restart();
        Run("wait 2");
        OpenAdvAndWatchMoneyVideo();
        Assert.Equal(700, SaveDataManager.Instance.Money);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void VideoNotReadyCallsNothingAndGrantsNothing()
    {
        // Video not ready with payment on: money stays 300, no play call is recorded, and a direct
        // click on the button is still ignored.
        UseSettings(true, false);
        CreateClub();
        OpenAdvAndWatchMoneyVideo();
        Assert.Equal(300, SaveDataManager.Instance.Money);
        Assert.DoesNotContain(LorroFenAdManager.Instance.Calls, c => c.StartsWith("PlayLorroFenVideo"));
        Assert.Contains("ignored", Run("click " + AdvMoney));
    }

    [Fact]
    public void PurchaseClicksStayUnpaidUntilBillingReportsPaid()
    {
        CreateClub();
        Run("click MainMenuDialog/Top/MoneyInfo/BtnAddMoney", "click TipsDialog/Window/Content/BtnOk", "wait 1",
            "click RechargeDialog/Window/Content/RechargeItemContent/MoneyRechageItemContent/RechargeItem[0]/BtnBuy",
            "click RechargeDialog/Window/Content/BtnClose",
            "click MainMenuDialog/Top/VipShow", "wait 1", "click SuperStarClubDialog/Window/Content/BtnJoin",
            "click MainMenuDialog/Top/ZombieShow", "wait 1", "click ZombieDialog/Window/Content/BtnJoin", "wait 1");
        // The trailing space stops an id from matching a longer id such as 10010. The ids appear
        // after the recharge, VIP and zombie buy clicks.
        Assert.Contains("InPurchasing 1001 ", string.Join("|", LorroFenAdManager.Instance.Calls));
        Assert.Contains("InPurchasing 1005 ", string.Join("|", LorroFenAdManager.Instance.Calls));
        Assert.Contains("InPurchasing 1006 ", string.Join("|", LorroFenAdManager.Instance.Calls));
        // The clicks alone grant nothing: money is 300, there is no VIP, and boxer 1006 is not
        // owned.
        Assert.Equal(300, SaveDataManager.Instance.Money);
        Assert.False(SaveDataManager.Instance.IsVip);
        Assert.False(SaveDataManager.Instance.FindJsonBoxerInfo(1006).IsOwn);

        // 计费回调报告VIP已支付：VIP、专属拳手生效，主菜单换成VIP标志，重启后仍在
        LorroFenAdManager.Instance.SetPaid(1005);
        Run("wait 1");
        Assert.True(EngineLoop.FindPath("UICanvas/MainMenuDialog/Top/VIPIcon").activeSelf);
        Restart();
        Run("wait 2");
        Assert.True(SaveDataManager.Instance.IsVip);
        Assert.True(SaveDataManager.Instance.FindJsonBoxerInfo(1007).IsOwn);
        // Once VIP is active, the VipShow button takes no clicks.
        Assert.Contains("ignored", Run("click MainMenuDialog/Top/VipShow"));
    }

    [Fact]
    public void PayEstimateOffHidesVipAndZombieAndStopsRecharge()
    {
        // pay_estimate off: the VIP and zombie buttons are ignored, buying shows InformDialog, and
        // no InPurchasing call is recorded.
        UseSettings(false, true);
        CreateClub();
        Run("wait 1");
        Assert.Contains("ignored", Run("click MainMenuDialog/Top/VipShow"));
        Assert.Contains("ignored", Run("click MainMenuDialog/Top/ZombieShow"));
        string shown = Run("click MainMenuDialog/Top/MoneyInfo/BtnAddMoney", "click TipsDialog/Window/Content/BtnOk", "wait 1",
            "click RechargeDialog/Window/Content/RechargeItemContent/MoneyRechageItemContent/RechargeItem[0]/BtnBuy", "show");
        Assert.Contains("[InformDialog]", shown);
        Assert.DoesNotContain(LorroFenAdManager.Instance.Calls, c => c.StartsWith("InPurchasing"));
    }

    [Fact]
    public void RedeemAnswersFailureInTheRedeemDialog()
    {
        CreateClub();
        string shown = Run("click MainMenuDialog/Top/BtnSetting", "wait 1", "click MainMenuDialog/OptionSubDialog/RedeemCenter/BtnRedeem",
            "wait 1", "type RedeemDialog/Window/Content/InputField ABC123", "click RedeemDialog/Window/Content/BtnRedeem", "show");
        // The code ABC123 gets the tips text of language entry 1020005 and leaves money at 300.
        Assert.Contains("RedeemDialog/Window/Content/TxtTips: " + LanguageManager.Instance.GetValue(1020005), shown);
        Assert.Equal(300, SaveDataManager.Instance.Money);
    }
}
