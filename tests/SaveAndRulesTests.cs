/*
 * Checks the save and the club rules in two ways: through the UI with a Restart in between, so the
 * asserts see only what reached disk, and by calling the save and club managers directly. A fresh
 * save is compared key by key with the content tables, and scoring and experience are checked with
 * worked numbers. The JSON round trip gives every public field a distinct value by reflection and
 * compares it back, and a source scan checks that every literal text id passed to GetValue or
 * GetValueToFormat has both language columns filled. Save reads the current SaveDataManager on
 * each access, so it follows the instance that Restart creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 4: the save built from the tables, what the player changes in it, and the club rules.
/// </summary>
public class SaveAndRulesTests : GameTest
{
    private const string Items = "MainMenuDialog/InfoSubDialog/ItemPanel/Viewport/Content/";

    private static SaveDataManager Save
    {
        get { return SaveDataManager.Instance; }
    }

    [Fact]
    public void FreshStartWritesASaveBuiltFromTheTables()
    {
        // Runs with no host command at all: the constructor's start has already written Save.Json
        // into the test's own data folder.
        JsonSaveData saved = JsonManager.ReadFromJosn<JsonSaveData>(Path.Combine(DataDir, "Save.Json"));
        ContentManager cm = ContentManager.Instance;
        Assert.False(saved.IsCreateClub);
        // Sequence equality compares element by element, so the save must list its entries in the
        // same order as the table keys.
        Assert.Equal(cm.DicBoxerContents.Keys, saved.BoxerInfo.Select(b => b.BoxerId));
        Assert.Equal(cm.DicGlovesContents.Keys, saved.GlovesInfo.Select(g => g.GloveId));
        Assert.Equal(cm.DicShortsContents.Keys, saved.ShortsInfo.Select(s => s.ShortId));
        Assert.Equal(cm.DicClubContents.Keys, saved.EnemyClubInfo.Select(c => c.ClubId));
        Assert.Equal(cm.DicRankScoreAwardContents.Keys, saved.RankScoreAwardInfos.Select(r => r.RankScoreAwardId));
        Assert.Equal(cm.DicItemContents.Keys, saved.ItemInfos.Select(i => i.ItemId));
        Assert.Equal(cm.DicClubExpContents.Values.Max(c => c.Level), saved.MaxClubLv);
    }

    [Fact]
    public void CreatingAClubGivesCoinsEnergyAndTheChosenBoxerInRookieKit()
    {
        // The [1] index recruits a different boxer item from the one CreateClub clicks.
        Run("wait 2", "click WelcomeDialog/WelcomWindow/Content/BtnNext", "wait 3",
            "type WelcomeDialog/CreateClubWindow/Content/ClubNameInput/InputField Wolves",
            "click WelcomeDialog/CreateClubWindow/Content/BtnNext", "wait 3",
            "click WelcomeDialog/RecruitWindow/Content/BoxerContent/ClubCreateBoxerItem[1]/BtnRecruit", "wait 3");
        // Restart reloads from disk, so the asserts see only what was saved.
        Restart();
        Assert.Contains("money 300 | energy 10 | club Wolves level 1", Run("wait 2", "show"));
        JsonBoxerInfo boxer = Save.CurBoxerInfo;
        Assert.Equal(1002, boxer.BoxerId);
        Assert.True(boxer.IsOwn);
        // Exactly one boxer is owned, and it is the recruited one.
        Assert.Equal(new[] { 1002 }, Save.BoxersInfo.Where(b => b.IsOwn).Select(b => b.BoxerId));
        Assert.Equal((int)UtilsTools.GloveIdGlobal.NEWBOXER, boxer.GloveId);
        Assert.Equal((int)UtilsTools.ShortIdGlobal.NEWBOXER, boxer.ShortId);
        Assert.True(Save.FindJsonGloveInfo(boxer.GloveId).IsOwn);
        Assert.True(Save.FindJsonShortInfo(boxer.ShortId).IsOwn);
    }

    [Fact]
    public void BuyingSelectingAndEquippingSurviveARestart()
    {
        CreateClub();
        // Buys and selects a second boxer, then buys a second pair of gloves and equips them on
        // that boxer.
        Run("click MainMenuDialog/Top/BtnBoxer", "wait 2",
            "click " + Items + "BoxerItem[1]/BtnBuy", "click TipsDialog/Window/Content/BtnOk",
            "click " + Items + "BoxerItem[1]/BtnSelect", "wait 2",
            "click MainMenuDialog/Top/BtnGloves", "wait 2",
            "click " + Items + "GlovesItem[1]/BtnBuy", "click TipsDialog/Window/Content/BtnOk",
            "click " + Items + "GlovesItem[1]/BtnSelect", "wait 2");
        Restart();
        Run("wait 2");
        // The two purchases together spend all 300.
        Assert.Equal(0, Save.Money);
        Assert.Equal(1002, Save.CurBoxerId);
        Assert.Equal(1002, Save.CurBoxerInfo.GloveId);
        Assert.True(Save.FindJsonGloveInfo(1002).IsOwn);
        // Boxer 1001 keeps glove 1001, so equipping applies to one boxer only.
        Assert.Equal(1001, Save.FindJsonBoxerInfo(1001).GloveId);
    }

    [Fact]
    public void ReachingAClubLevelUnlocksWhatThatLevelUnlocks()
    {
        CreateClub();
        Assert.Contains(Items + "BoxerItem/Txtlock", Run("click MainMenuDialog/Top/BtnBoxer", "wait 2", "show"));
        // Picks the enemy club that each settled win is counted against.
        Save.RandomNewEnemy();
        // Wins are settled until level 2. The asserts then fix which boxer, glove and shorts
        // unlock at that level and which stay locked.
        while (Save.CurClubLv < 2)
        {
            Save.CompetitionSettleClubInfo(true);
        }
        Assert.True(Save.FindJsonBoxerInfo(1004).IsUnlock);
        Assert.True(Save.FindJsonGloveInfo(1003).IsUnlock);
        Assert.True(Save.FindJsonShortInfo(1003).IsUnlock);
        Assert.False(Save.FindJsonGloveInfo(1004).IsUnlock);
        Assert.False(Save.FindJsonBoxerInfo(1005).IsUnlock);
        Restart();
        string shop = Run("wait 2", "click MainMenuDialog/Top/BtnBoxer", "wait 2", "show");
        // The line after the one carrying that boxer's name must be a buy button, showing that the
        // unlock survived the Restart.
        Assert.Contains(Items + "BoxerItem/BtnBuy/TxtBtn", shop.Split('\n').SkipWhile(l => !l.Contains("迭戈")).Skip(1).First());
    }

    [Fact]
    public void AClaimableRankAwardPaysOnce()
    {
        CreateClub();
        // 700 points, with the highest score updated, make the first rank award claimable.
        Save.CurClubScore = 700;
        Save.UpdateHighestRankScore();
        const string get = "click ClubInfoDialog/Window/Content/RankGiftInfo/RankAwardItem[0]/BtnGet";
        // An empty output means the click was accepted without complaint. The award pays 500 (300
        // to 800).
        Assert.Equal("", Run("click MainMenuDialog/Top/ClubInfo/BtnOpenClubInfo", "wait 2", get, "wait 1"));
        Assert.Equal(800, Save.Money);
        // A second click on the same award is answered with "ignored".
        Assert.Contains("ignored", Run(get));
        // Direct calls before and after a Restart must not pay again, and at 700 the next award is
        // not claimable.
        Save.GetRankScoreAward(1001);
        Restart();
        Run("wait 2");
        Save.GetRankScoreAward(1001);
        Assert.Equal(800, Save.Money);
        Assert.False(Save.FindJsonRankScoreAwardInfo(1002).IsCanGet);
    }

    [Fact]
    public void LanguageSwitchRedrawsTheMenuAndKeepsItAfterARestart()
    {
        CreateClub();
        Assert.Contains("TxtTtile: 排位赛", Run("show"));
        // The switch redraws the menu text in English, and no Chinese title remains.
        string shown = Run("click MainMenuDialog/Top/BtnSetting", "wait 1", "click MainMenuDialog/OptionSubDialog/LanguageSwitch/BtnSwitch",
            "click MainMenuDialog/OptionSubDialog/BtnClose", "wait 3", "show");
        Assert.Contains("BtnCompetition/TxtTtile: Ranked Match", shown);
        Assert.DoesNotContain("排位", shown);
        // After Restart the chosen language is read back from the save.
        Restart();
        Assert.Contains("BtnCompetition/TxtTtile: Ranked Match", Run("wait 3", "show"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void EnergyRefillsOnePointPer600Seconds()
    {
        CreateClub();
        // Energy 10 minus 5 gives 5. A last-recovery stamp 1500 s old yields two whole 600 s
        // points (5 to 7), and the 300 s left over means 600 minus 300 = 300 s, shown as 05:00,
        // until the next point.
        Save.CutEnery(5);
        PlayerPrefsTools.SetLastRecoveryEnergyTimeStamp(UtilsTools.GetTimeNowTimeStamp() - 1500);
        Restart();
        string shown = Run("wait 1", "show");
        Assert.Equal(7, Save.Energy);
        Assert.Contains("TxtEnergyCount: 7/10", shown);
        // 墙上时钟在设置与显示之间可能走过一秒
        Assert.Matches("TxtRecoveryTime: 0(5:00|4:59)", shown);
        // 满能量时不再增加
        PlayerPrefsTools.SetLastRecoveryEnergyTimeStamp(UtilsTools.GetTimeNowTimeStamp() - 6000);
        Restart();
        Run("wait 1");
        // 6000 s would be worth 10 points, but energy stops at 10.
        Assert.Equal(10, Save.Energy);
    }

    [Fact]
    public void CompetitionMovesRankPointsFromLoserToWinnerBothWays()
    {
        CreateClub();
        Save.RandomNewEnemy();
        JsonEnemyClubInfo enemy = Save.CurEnemyClubInfo;
        // Rank points move between the two clubs, so their sum must stay the same after a win and
        // after a loss.
        int total = Save.CurClubScore + enemy.Score;

        int before = Save.CurClubScore;
        Save.CompetitionSettleClubInfo(true);
        Assert.True(Save.CurClubScore > before);
        Assert.Equal(total, Save.CurClubScore + enemy.Score);
        Assert.True(Save.CurClubExp > 0);

        before = Save.CurClubScore;
        int enemyExp = enemy.CurExp;
        Save.CompetitionSettleClubInfo(false);
        Assert.True(Save.CurClubScore < before);
        Assert.Equal(total, Save.CurClubScore + enemy.Score);
        // When the enemy club wins, it gains experience too.
        Assert.True(enemy.CurExp > enemyExp);
    }

    [Fact]
    public void CalculScoreRewardsUpsetsMoreAndNeverTakesBelowZero()
    {
        // Equal clubs at 600: the winner gains 16 and the loser loses 16, the winner gets 16 exp
        // and the loser half of that.
        int winner = 600, loser = 600, winnerExp, loserExp;
        ClubManager.Instance.CalculScore(ref winner, ref loser, out winnerExp, out loserExp);
        Assert.Equal(616, winner);
        Assert.Equal(584, loser);
        Assert.Equal(16, winnerExp);
        Assert.Equal(8, loserExp);

        // An upset of 400 over 1000 pays more than 16 but at most 32, and the sum stays 1400.
        int underdog = 400, favourite = 1000;
        ClubManager.Instance.CalculScore(ref underdog, ref favourite, out winnerExp, out loserExp);
        Assert.True(underdog - 400 > 16 && underdog - 400 <= 32);
        Assert.Equal(1400, underdog + favourite);

        // A loser holding only 5 drops to 0, and the winner gains just those 5, so no score goes
        // below zero and the sum is kept.
        int low = 0, broke = 5;
        ClubManager.Instance.CalculScore(ref low, ref broke, out winnerExp, out loserExp);
        Assert.Equal(0, broke);
        Assert.Equal(5, low);
    }

    [Fact]
    public void ClubExpLevelsUpThroughTheTableAndStopsAtTheTop()
    {
        int exp = 0, lv = 1;
        // 350 exp from level 1 ends at level 3 with 50 left over, so the first two level steps
        // take 300 together.
        ClubManager.Instance.AddClubExp(ref exp, ref lv, 350);
        Assert.Equal(3, lv);
        Assert.Equal(50, exp);

        // A huge grant stops at the top level, with exp held at that level's up-exp.
        ClubManager.Instance.AddClubExp(ref exp, ref lv, 100000);
        Assert.Equal(Save.MaxClubLv, lv);
        Assert.Equal(Save.GetClubUpLvExp(lv), exp);

        // 模拟赛：两家俱乐部按同样规则结算
        JsonEnemyClubInfo a = new JsonEnemyClubInfo(1, 600);
        JsonEnemyClubInfo b = new JsonEnemyClubInfo(1, 600);
        ClubManager.Instance.SimulateClubBattle(new[] { a, b });
        // Which club wins is not fixed, so the winner is found by score. The numbers must match
        // the 600 against 600 case above.
        JsonEnemyClubInfo won = a.Score > b.Score ? a : b;
        JsonEnemyClubInfo lost = won == a ? b : a;
        Assert.Equal(616, won.Score);
        Assert.Equal(584, lost.Score);
        Assert.Equal(16, won.CurExp);
        Assert.Equal(8, lost.CurExp);
    }

    [Fact]
    public void AwardGetAddsItemsAndUnlockOnlyUnlocks()
    {
        CreateClub();
        // Award 1001 pays 500 (300 to 800).
        UtilsTools.GetAwrad(1001);
        Assert.Equal(800, Save.Money);
        // Awards 1003 and 1006 unlock a glove and a boxer without making them owned.
        UtilsTools.GetAwrad(1003);
        Assert.True(Save.FindJsonGloveInfo(1005).IsUnlock);
        Assert.False(Save.FindJsonGloveInfo(1005).IsOwn);
        UtilsTools.GetAwrad(1006);
        Assert.True(Save.FindJsonBoxerInfo(1008).IsUnlock);
        Assert.False(Save.FindJsonBoxerInfo(1008).IsOwn);
    }

    [Fact]
    public void JsonRoundTripKeepsEveryField()
    {
        // The live save object is filled and written to a separate file, so Save.Json is not
        // touched.
        JsonSaveData data = Save.JsonSaveData;
        int seed = 1;
        Fill(data, ref seed);
        string path = Path.Combine(DataDir, "round.json");
        JsonManager.SaveToJson(data, path);
        AssertSameFields(data, JsonManager.ReadFromJosn<JsonSaveData>(path));
    }

    /// <summary>
    /// Gives every public field a distinct non-default value, arrays element by element.
    /// </summary>
    private static void Fill(object obj, ref int seed)
    {
        // Sets only public int, bool and string fields, taking a new seed for each, so every value
        // differs. Bools alternate with the seed's parity. Array elements are filled in place, so
        // they must already exist, and fields of any other type are left as they are.
        foreach (FieldInfo f in obj.GetType().GetFields())
        {
            Type t = f.FieldType;
            if (t == typeof(int)) f.SetValue(obj, seed++);
            else if (t == typeof(bool)) f.SetValue(obj, seed++ % 2 == 0);
            else if (t == typeof(string)) f.SetValue(obj, "s" + seed++);
            else if (t.IsArray)
            {
                foreach (object item in (Array)f.GetValue(obj)) Fill(item, ref seed);
            }
        }
    }

    private static void AssertSameFields(object expected, object actual)
    {
        foreach (FieldInfo f in expected.GetType().GetFields())
        {
            object e = f.GetValue(expected), a = f.GetValue(actual);
            if (f.FieldType.IsArray)
            {
                // Arrays must match in length and then field by field for each element. Other
                // fields are compared with Equals, and the field name goes into the failure
                // message.
                object[] ea = ((IEnumerable)e).Cast<object>().ToArray(), aa = ((IEnumerable)a).Cast<object>().ToArray();
                Assert.Equal(ea.Length, aa.Length);
                for (int i = 0; i < ea.Length; i++) AssertSameFields(ea[i], aa[i]);
            }
            else Assert.True(Equals(e, a), f.Name + ": " + e + " != " + a);
        }
    }

    [Fact]
    public void GetValueToFormatFillsThePlaceholdersInOrder()
    {
        // Arguments fill the placeholders in the order they are given.
        Assert.Equal("获得金币 x200！", LanguageManager.Instance.GetValueToFormat(1005009, "金币", "200"));
        LanguageManager.Instance.ChangeLanguageType(LanguageType.English);
        // In English, the formatted text for 1001028 must equal the raw text with {0} replaced,
        // and it must leave no brace behind.
        Assert.Equal(LanguageManager.Instance.GetValue(1001028).Replace("{0}", "4"), LanguageManager.Instance.GetValueToFormat(1001028, "4"));
        Assert.DoesNotContain("{", LanguageManager.Instance.GetValueToFormat(1001028, "4"));
    }

    [Fact]
    public void EveryTextIdTheCodeAsksForExistsInBothLanguages()
    {
        // CallerFilePath supplies this source file's path at compile time, and two directory
        // levels up is the folder that holds src.
        string root = Path.GetDirectoryName(Path.GetDirectoryName(ThisFile()));
        // The first CSV row is skipped as a header, and rows are keyed by their first column.
        // ToDictionary throws if an id appears twice, which fails the test.
        Dictionary<string, string[]> table = File.ReadAllLines(Path.Combine(root, "src/Resources/Language/Language.csv"))
            .Skip(1).Where(l => l.Length > 0).Select(l => l.Split(',')).ToDictionary(c => c[0]);
        List<string> missing = new List<string>();
        foreach (string file in Directory.GetFiles(Path.Combine(root, "src"), "*.cs", SearchOption.AllDirectories))
        {
            // Only numeric literals written right after GetValue( or GetValueToFormat( are found,
            // so ids passed in variables are not checked.
            foreach (Match m in Regex.Matches(File.ReadAllText(file), @"GetValue(?:ToFormat)?\s*\(\s*(\d+)"))
            {
                string[] row;
                // A missing row, fewer than 3 columns, or a blank in either language column
                // records file:id.
                if (!table.TryGetValue(m.Groups[1].Value, out row) || row.Length < 3 || row[1].Trim() == "" || row[2].Trim() == "")
                {
                    missing.Add(Path.GetFileName(file) + ":" + m.Groups[1].Value);
                }
            }
        }
        // All gaps are collected first, so a failure lists every one of them at once.
        Assert.Empty(missing);
    }

    private static string ThisFile([CallerFilePath] string path = "")
    {
        return path;
    }
}
