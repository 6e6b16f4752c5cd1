/*
 * Runs the menu through the Play base's Open, Find and Lines and the Commands helpers, clicking
 * objects by name and reading texts, animator flags, bar scales and sprite names back from the
 * hierarchy. Settings and award totals go into PlayerPrefs before Open, so the screens start from
 * them. Leaderboard tests first sign in fresh users and post results through ClientServerInGame,
 * then compare the shown rows.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuScreenTests : Play
{
    /// <summary>
    /// The assertions treat index 0 and index 1 of Achive.GetStageProgress as the first two tier
    /// thresholds of each of these keys.
    /// </summary>
    static readonly string[] Awards = { "maxStage", "generalDistance", "countMove", "countJumpBarrier", "countCoffee", "countBarrierCollision", "countDayGlobalTop", "countDayNationTop", "countCompetitionMove", "countStageWithoutCollision" };
    static bool On(string name) { return Find(name) != null; }
    /// <summary>
    /// If the row or the cell is missing, the test fails with a null reference exception rather
    /// than an assertion.
    /// </summary>
    static string Cell(string row, string cell) { return Find(row).transform.FindChild(cell).GetComponent<Text>().text; }
    /// <summary>
    /// Reads Number, Name and Time in that order, matching the arrays the leaderboard tests compare
    /// against.
    /// </summary>
    static string[] Row(string row) { return new[] { "Number", "Name", "Time" }.Select(c => Cell(row, c)).ToArray(); }
    /// <summary>
    /// Each post uses a new object, so the result goes out under whichever device id and nickname
    /// User set last.
    /// </summary>
    static void Post(string time, string category) { new GameObject("x").AddComponent<ClientServerInGame>().PostResult(time, category); }

    /// <summary>Signs in as a new device with a new nickname.</summary>
    static string User()
    {
        // Eight characters of a new GUID give a nickname unlikely to clash with names already on
        // the server; the same string also becomes the device id.
        string nick = "p" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Driver.DeviceId = nick;
        Driver.Focus(true);
        Commands.Wait(0.1f);
        Commands.Click("EnterName");
        Commands.Type("NameInput", nick);
        Commands.Click("SendName");
        Commands.Wait(0.1f);
        return nick;
    }

    static Transform Award(string key) { return Find("AwardsScreen").transform.FindChild(key); }
    /// <summary>
    /// Gives the sprite names of Icon1 to Icon3, with null where an icon has no sprite.
    /// </summary>
    static string[] Icons(Transform award) { return Enumerable.Range(1, 3).Select(i => award.FindChild("Icon" + i).GetComponent<Image>().sprite?.name).ToArray(); }

    [Fact]
    public void ScreensOpenAndGoBackToMain()
    {
        Open();
        // Screens without a close button are left with Escape; after each one, Main must be back
        // and the leaderboard's DownPanel gone.
        foreach (var (open, screen, back) in new[] { ("Rules", "RulesScreen", "CloseRules"), ("Regulation", "RegulationScreen", "CloseRegulation"), ("Awards", "AwardsScreen", "BackAwards"),
            ("Statistics", "StatisticsScreen", null), ("Settings", "SettingsScreen", null), ("Leaderboard", "LeaderboardScreen", null) })
        {
            Assert.True(Commands.Click(open));
            Assert.True(On(screen) && !On("Main"), screen);
            if (back != null) Commands.Click(back); else Commands.Key(KeyCode.Escape, 0);
            Assert.True(On("Main") && !On(screen) && !On("DownPanel"), screen);
        }
    }

    [Fact]
    public void OutsideLinksOpenWithTheirEvents()
    {
        Open();
        // Only lines printed after Open are compared, so the startup log does not count.
        int n = Lines.Count;
        // Some clicks only reach buttons on other screens; the expected list is filtered to url
        // and event lines, kept in click order.
        foreach (string b in new[] { "Shop", "Regulation", "RegulationSite", "CloseRegulation", "Settings", "VK", "FB" }) Assert.True(Commands.Click(b));
        Assert.Equal(new[] { "[url] http://sponsor-shop.example/en/footwear/running/product", "[event] OpenSiteCyvilor", "[url] http://promo-site.example/promo1",
            "[event] OpenSiteRunBattle", "[url] https://vk.com/example_official", "[url] https://www.facebook.com/ExampleOfficial/" },
            Lines.Skip(n).Where(l => l.StartsWith("[url]") || l.StartsWith("[event]")));
    }

    [Fact]
    public void SettingsTogglesAreStoredAndShown()
    {
        // Music is stored off and invertedControl on, while sound and pushNotification are left
        // unset so that their defaults are checked.
        PlayerPrefs.SetInt("music", 0);
        PlayerPrefs.SetInt("invertedControl", 1);
        Open();
        Commands.Click("Settings");
        string[] toggles = { "Music", "Sound", "Push", "Inverted" }, keys = { "music", "sound", "pushNotification", "invertedControl" };
        for (int i = 0; i < 4; i++)
        {
            // stored 0 → off, missing → on (stored 1), stored 1 → on
            Animator shown = Find(toggles[i]).GetComponent<Animator>();
            Assert.Equal((i > 0, i > 0 ? 1 : 0), (shown.GetBool("enabled"), PlayerPrefs.GetInt(keys[i])));
            Commands.Click(toggles[i]);
            // A click flips both the animator flag and the stored value: music goes to on and 1,
            // and the other three go to off and 0.
            Assert.Equal((i == 0, i == 0 ? 1 : 0), (shown.GetBool("enabled"), PlayerPrefs.GetInt(keys[i])));
        }
    }

    [Fact]
    public void LeaderboardShowsTopTimesRankAndModes()
    {
        Open();
        // The first user posts the faster 50 time and a competition score, so it leads both
        // boards; the second user posts only a slower 50 time.
        string fast = User();
        Post("1.25", "50Test");
        new GameObject("x").AddComponent<ClientServerInGame>().PostResultCompetition("99999");
        string slow = User();
        Post("1.5", "50Test");
        Commands.Click("Leaderboard");
        Assert.True(On("DownPanel"));
        Commands.Click("50");
        Commands.Wait(0.1f);
        // The whole part goes before ' and the fraction as two digits before '', so 1.25 gives
        // 1'25'' and, in a later test, 1.2 gives 1'20''.
        Assert.Equal(new[] { "1", fast, "1'25''" }, Row("Row1"));
        Assert.Equal(new[] { "2", slow, "1'50''" }, Row("Row2"));
        // The Place row shows the signed-in user's rank and name with an empty time.
        Assert.Equal(new[] { "2", slow, "" }, Row("Place"));
        // The total comes from the last printed text that has a total field, so the expected
        // percent follows the server's player count: with a total of 8, 2 / 8 * 100 gives 25%.
        int total = int.Parse(Regex.Matches(string.Join("\n", Lines), "\"total\":(\\d+)").Last().Groups[1].Value);
        Assert.Equal((2f / total * 100f) + "%", Cell("PlaceProcent", "Number"));
        Commands.Click("COMPETITION");
        Commands.Wait(0.1f);
        // Competition mode hides the distance buttons and lists the posted score 99999 unchanged.
        Assert.False(On("50") || On("100") || On("200"));
        Assert.Equal(new[] { "1", fast, "99999" }, Row("Row1"));
        Commands.Click("WORLDWIDE");
        Assert.True(On("50") && On("100") && On("200"));
    }

    [Fact]
    public void AShorterBoardShowsNoRowOfTheBoardBefore()
    {
        PlayerPrefs.SetInt("promo", 1);
        Open();
        User();
        Post("6.67", "200TestPromo");
        Commands.Click("Leaderboard");
        Commands.Wait(0.1f);
        Assert.NotEqual("", Cell("Row1", "Name"));
        Commands.Click("COMPETITION");
        Commands.Wait(0.1f);
        // Row1 was filled on the first board, and every competition row must be blank after the
        // switch rather than keep those rows.
        Assert.All(new[] { "Row1", "Row2", "Row3", "Row4", "Row5" }, row => Assert.Equal(new[] { "", "", "" }, Row(row)));
    }

    [Fact]
    public void BoardsAreCachedEachOnItsOwn()
    {
        Open();
        string first = User();
        Post("1.2", "200Test");
        Commands.Click("Leaderboard");
        Commands.Wait(0.1f);
        Assert.Equal(new[] { "1", first, "1'20''" }, Row("Row1"));
        Commands.Key(KeyCode.Escape, 0);
        string second = User();
        Post("1.1", "200Test");
        Post("1.1", "100Test");
        Commands.Click("Leaderboard");
        Commands.Wait(0.1f);
        // The second user's 1.1 would lead a freshly loaded 200 board, so the first user still at
        // Row1 shows the board loaded before was kept.
        Assert.Equal(new[] { "1", first, "1'20''" }, Row("Row1"));
        Commands.Click("100");
        Commands.Wait(0.1f);
        Assert.Equal(new[] { "1", second, "1'10''" }, Row("Row1"));
        Commands.Click("200");
        // There is no wait here: the cached 200 board shows at once and still lists the first
        // user.
        Assert.Equal(new[] { "1", first, "1'20''" }, Row("Row1"));
    }

    [Fact]
    public void AwardsShowBarsIconsAndTextsFromStoredTotals()
    {
        // Each total is stored one above the first threshold, so every award should show one tier
        // icon, a bar of (t[0] + 1) / t[1] and t[1] as the goal in its text.
        foreach (string key in Awards) PlayerPrefs.SetFloat(key, new Achive().GetStageProgress(key)[0] + 1);
        Open();
        Commands.Click("Awards");
        Commands.Wait(0.1f);
        foreach (string key in Awards)
        {
            int[] t = new Achive().GetStageProgress(key);
            Assert.Equal((t[0] + 1f) / t[1], Award(key).FindChild("Bar").localScale.x, 4);
            Assert.Equal(new[] { "tierIcon", null, null }, Icons(Award(key)));
            Assert.Equal(t[1].ToString(), Regex.Match(Award(key).GetComponent<Text>().text, "\\d+").Value);
        }
    }

    /// <summary>
    /// A stored value of -1 leaves the key unset. The other cases cross the thresholds 3, 10 and
    /// 30: 1.5 of 3 gives 0.5, 5 of 10 gives 0.5 with one icon, 20 of 30 gives two icons, and 31
    /// fills the bar with three icons while the goal stays 30.
    /// </summary>
    [Theory]
    [InlineData(-1, 1f, 0, "3")]
    [InlineData(1.5f, 0.5f, 0, "3")]
    [InlineData(5, 0.5f, 1, "10")]
    [InlineData(20, 20f / 30, 2, "30")]
    [InlineData(31, 1f, 3, "30")]
    public void AwardTiersFollowTheThresholds(float stored, float bar, int icons, string goal)
    {
        if (stored >= 0) PlayerPrefs.SetFloat("maxStage", stored);
        Open();
        Commands.Click("Awards");
        Commands.Wait(0.1f);
        Transform award = Award("maxStage");
        Assert.Equal(bar, award.FindChild("Bar").localScale.x, 4);
        Assert.Equal(icons, Icons(award).Count(s => s == "tierIcon"));
        Assert.Equal("Пробеги " + goal + " этапов подряд", award.GetComponent<Text>().text);
    }

    [Fact]
    public void StatisticsShowStoredValues()
    {
        PlayerPrefs.SetFloat("maxStage", 4);
        PlayerPrefs.SetFloat("MaxSpeed", 12.34f);
        PlayerPrefs.SetFloat("Time50Test", 7.24f);
        Open();
        Commands.Click("Statistics");
        Commands.Wait(0.1f);
        // Floats show with one decimal, so 12.34 shows as 12.3 and 7.24 as 7.2; maxStage shows as
        // a whole number and the unset countCoffee as empty.
        Assert.Equal(new[] { "4", "12.3", "7.2", "" }, new[] { "maxStage", "MaxSpeed", "Time50Test", "countCoffee" }.Select(k => Cell(k, "Value")));
    }
}
