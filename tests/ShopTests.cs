/*
 * Checks the shop tabs, buying and selecting, the league list and the tip dialogs by reading the
 * live UI hierarchy after scripted Run commands. States reduces each active list item to a word
 * built from its four state children. OpenLeague reads the scores and the rank from the club info
 * list. Because of these two helpers, most asserts compare short strings or numbers rather than
 * the whole show output. Every test begins with CreateClub, and its 300 money is what the buy test
 * spends.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The boxer, glove and short tabs, buying, the club league, the VIP offer and the tips' ways on.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// All three tabs fill this one Content object, so States filters its children by item name.
    /// </summary>
    private const string LIST = "UICanvas/MainMenuDialog/InfoSubDialog/ItemPanel/Viewport/Content";

    /// <summary>
    /// The state each shown item of that name is in: Buy, Select, Choosed or Lock.
    /// </summary>
    private static string States(string itemName)
    {
        // Only active children named itemName count, in child order. For each one, the active
        // parts are joined in the order BtnBuy, BtnSelect, ImgChoosed, Txtlock. An item with no
        // active part adds an empty entry, two active parts give for example "BuyLock", and no
        // match at all gives an empty string.
        List<string> states = new List<string>();
        Transform content = EngineLoop.FindPath(LIST).transform;
        for (int i = 0; i < content.childCount; i++)
        {
            Transform item = content.GetChild(i);
            if (item.name != itemName || !item.gameObject.activeSelf)
            {
                continue;
            }
            string state = "";
            foreach (string part in new[] { "BtnBuy", "BtnSelect", "ImgChoosed", "Txtlock" })
            {
                // Each matched item needs all four children; a missing one makes Find return null,
                // and the gameObject access then throws.
                if (item.Find(part).gameObject.activeSelf)
                {
                    // Txtlock becomes Lock; the other parts just lose their Btn or Img prefix.
                    state += part == "Txtlock" ? "Lock" : part.Replace("Btn", "").Replace("Img", "");
                }
            }
            states.Add(state);
        }
        return string.Join(",", states);
    }

    [Fact]
    public void TabsListEveryItemWithItsBuySelectOrLockedState()
    {
        CreateClub();
        Run("click MainMenuDialog/Top/BtnBoxer", "wait 1.1");
        // At club level 1 there are eight boxers: the owned one is chosen, two can be bought and
        // five are locked.
        Assert.Equal("Choosed,Buy,Buy,Lock,Lock,Lock,Lock,Lock", States("BoxerItem"));
        string shown = Run("show");
        Assert.Contains("BoxerItem/Txtlock: 俱乐部等级2级解锁", shown);
        Assert.Contains("BoxerItem/Txtlock: 礼包专属", shown);

        Run("click MainMenuDialog/Top/BtnGloves");
        // Gloves and shorts each have six items: one chosen, one buyable and four locked.
        Assert.Equal("Choosed,Buy,Lock,Lock,Lock,Lock", States("GlovesItem"));
        Run("click MainMenuDialog/Top/BtnShort");
        Assert.Equal("Choosed,Buy,Lock,Lock,Lock,Lock", States("ShortsItem"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void BuyingWithTooLittleMoneyShowsTheTipAndWithEnoughTakesTheCost()
    {
        CreateClub();
        // This boxer costs more than the 300 held, so the tip reports too little money and nothing
        // is bought.
        Run("click MainMenuDialog/Top/BtnBoxer", "wait 1.1", "click MainMenuDialog/InfoSubDialog/ItemPanel/Viewport/Content/BoxerItem[2]/BtnBuy");
        string shown = Run("show");
        Assert.Contains("TipsDialog/Window/Content/TxtDes: 金币不足！", shown);
        Assert.Contains("money 300", shown);
        Assert.False(SaveDataManager.Instance.FindJsonBoxerInfo(1003).IsOwn);

        Run("click TipsDialog/Window/Content/BtnOk", "click MainMenuDialog/Top/BtnGloves",
            "click MainMenuDialog/InfoSubDialog/ItemPanel/Viewport/Content/GlovesItem[1]/BtnBuy");
        shown = Run("show");
        Assert.Contains("TipsDialog/Window/Content/TxtDes: 购买成功！", shown);
        // The second glove costs exactly 300: money drops from 300 to 0 and its state turns to
        // Select.
        Assert.Contains("money 0", shown);
        Assert.Equal("Choosed,Select,Lock,Lock,Lock,Lock", States("GlovesItem"));

        Run("click TipsDialog/Window/Content/BtnOk", "click MainMenuDialog/InfoSubDialog/ItemPanel/Viewport/Content/GlovesItem[1]/BtnSelect");
        // Selecting it moves Choosed onto it and sets the current boxer's GloveId to 1002.
        Assert.Equal("Select,Choosed,Lock,Lock,Lock,Lock", States("GlovesItem"));
        Assert.Equal(1002, SaveDataManager.Instance.CurBoxerInfo.GloveId);
    }

    [Fact]
    public void SwitchingTabsRebuildsEachListWithoutLeftovers()
    {
        CreateClub();
        // Switching tabs without waiting, backing out and reopening gloves leaves no active
        // BoxerItem, and the glove list holds six items with no leftovers.
        Run("click MainMenuDialog/Top/BtnGloves", "wait 1.1", "click MainMenuDialog/Top/BtnBoxer",
            "click MainMenuDialog/Top/BtnGloves", "click MainMenuDialog/Top/BtnBack", "wait 1.1",
            "click MainMenuDialog/Top/BtnGloves", "wait 1.1");
        Assert.Equal("", States("BoxerItem"));
        Assert.Equal("Choosed,Buy,Lock,Lock,Lock,Lock", States("GlovesItem"));
    }

    [Fact]
    public void ClubInfoListsTheLeagueByScoreWithThePlayersClub()
    {
        CreateClub();
        // There is one row per enemy club plus the player's club, sorted by score from high to
        // low, and the player's club starts at 600.
        List<int> scores = OpenLeague("Tigers", out int rank);
        Assert.Equal(SaveDataManager.Instance.EnemyClubInfos.Length + 1, scores.Count);
        for (int i = 1; i < scores.Count; i++)
        {
            Assert.True(scores[i - 1] >= scores[i]);
        }
        Assert.Equal(600, scores[rank - 1]);

        Run("click ClubInfoDialog/Window/Content/BtnClose", "wait 1.1");
        // ClubScore is changed in memory without Save, and that is enough for the list rebuilt on
        // reopening to rank the club first.
        SaveDataManager.Instance.JsonSaveData.ClubScore = 5000;
        OpenLeague("Tigers", out rank);
        Assert.Equal(1, rank);
    }

    /// <summary>
    /// Opens the club info dialog; returns the listed scores in order and the club's rank.
    /// </summary>
    private List<int> OpenLeague(string clubName, out int rank)
    {
        Run("click MainMenuDialog/Top/ClubInfo/BtnOpenClubInfo", "wait 1");
        Transform content = EngineLoop.FindPath("UICanvas/ClubInfoDialog/Window/Content/Scroll View/Viewport/Content").transform;
        List<int> scores = new List<int>();
        // rank stays 0 if no row shows clubName, and a caller indexing scores[rank - 1] would then
        // throw.
        rank = 0;
        for (int i = 0; i < content.childCount; i++)
        {
            Transform item = content.GetChild(i);
            if (!item.gameObject.activeSelf)
            {
                continue;
            }
            // Scores and ranks are parsed from display text, so int.Parse throws on text that is
            // not a number. TxtRank is 1-based.
            scores.Add(int.Parse(item.Find("TxtScore").GetComponent<UnityEngine.UI.Text>().text));
            if (item.Find("TxtName").GetComponent<UnityEngine.UI.Text>().text == clubName)
            {
                rank = int.Parse(item.Find("TxtRank").GetComponent<UnityEngine.UI.Text>().text);
            }
        }
        // Every child has to be active; a hidden row makes this assert fail.
        Assert.Equal(scores.Count, content.childCount);
        return scores;
    }

    [Fact]
    public void VipButtonOpensTheVipDialog()
    {
        CreateClub();
        string shown = Run("click MainMenuDialog/Top/VipShow", "wait 1", "show");
        Assert.Contains("[SuperStarClubDialog]", shown);
        Assert.Contains("SuperStarClubDialog/Window/Content/BtnJoin/TxtBtn: 立即加入", shown);
    }

    [Fact]
    public void MoneyTipLeadsToTheRechargeDialogAndEnergyTipToTheAdvertisementDialog()
    {
        CreateClub();
        // Confirming the money tip closes it and opens only RechargeDialog.
        Run("click MainMenuDialog/Top/MoneyInfo/BtnAddMoney", "click TipsDialog/Window/Content/BtnOk", "wait 1");
        string shown = Run("show");
        Assert.Contains("[RechargeDialog]", shown);
        Assert.DoesNotContain("[TipsDialog]", shown);
        Assert.DoesNotContain("[AdvDialog]", shown);

        // Closing the energy tip opens nothing, while confirming it opens AdvDialog.
        Run("click MainMenuDialog/Top/EnergyInfo/BtnAddEnergy", "click TipsDialog/Window/Content/BtnClose", "wait 1");
        Assert.DoesNotContain("[AdvDialog]", Run("show"));
        Run("click MainMenuDialog/Top/EnergyInfo/BtnAddEnergy", "click TipsDialog/Window/Content/BtnOk", "wait 1");
        Assert.Contains("[AdvDialog]", Run("show"));
    }
}
