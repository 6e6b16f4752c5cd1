/*
 * Drives the menu scene against a local game server and checks sign-in, the store-page version
 * check, nicknames, push tokens, energy, coffee for competitions, promo codes, sharing and sign-in
 * retries. Each test starts as a fresh install from Play and asserts on the captured output lines,
 * whose prefixes such as "[www]", "[ad]", "[url]" and "[share]" tell requests, ads, opened links
 * and shares apart. Tests that need another server first call StopServer to free the shared port,
 * then start one with Serve on the same http_proxy address and stop it in a finally block.
 * Play.Dispose then brings the default server back on that port.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuServerTests : Play
{
    /// <summary>
    /// Printed request lines carry this host, while Play points http_proxy at the local server, so
    /// the local server answers them.
    /// </summary>
    const string Api = "http://www.game-backend.example/api/";
    /// <summary>
    /// The competition label turns Grey once no coffee is left and stays Orange while the server
    /// reports coffee.
    /// </summary>
    static readonly Color32 Grey = new Color32(172, 172, 172, 255), Orange = new Color32(255, 99, 37, 255);

    // Takes the stopped server's port with a server of another version.
    static WebApplication Serve(string version)
    {
        // The server binds the http_proxy address, which is only free after StopServer. Unlike
        // Play's server it gets no Energy or ContestCodes options.
        WebApplication app = GameServer.ServerApp.Create(new[] { "--urls", Environment.GetEnvironmentVariable("http_proxy"), "--Version", version });
        // Blocking here keeps the next Open from firing requests before the server listens.
        app.StartAsync().Wait();
        return app;
    }

    /// <summary>
    /// Callers stop it in finally so the port is free again when Play.Dispose restarts the default
    /// server there.
    /// </summary>
    static void Stop(WebApplication app) { app.StopAsync().Wait(); }

    static void Menu()
    {
        // Reloads Menu through the command console, then waits 0.2 s so the menu's requests are
        // answered.
        Commands.Run("scene Menu");
        Commands.Wait(0.2f);
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so this throws rather than
    /// returning a colour.
    /// </summary>
    static Color32 ColorOf(string name) { return Find(name).GetComponent<Text>().color; }

    /// <summary>
    /// With no coffee, Competition opens the popup and WatchAd plays a rewarded video that posts
    /// coffeeUp, so the account ends with one coffee.
    /// </summary>
    void EarnCoffee()
    {
        Commands.Click("Competition");
        Commands.Click("WatchAd");
        Commands.Wait(0.1f);
    }

    /// <summary>
    /// -1 leaves the NewTutor key unset, and 5 stores a step below the 6 that Open writes for a
    /// finished tutorial.
    /// </summary>
    [Theory, InlineData(-1), InlineData(5)]
    public void AnUnfinishedTutorialOpensFirst(int step)
    {
        if (step >= 0) PlayerPrefs.SetInt("NewTutor", step);
        // tutorDone false stops Open from overwriting the step with 6.
        Open(tutorDone: false);
        Assert.Equal("NewTutor", Driver.SceneName);
    }

    [Fact]
    public void TheTutorialButtonReopensTheTutorial()
    {
        Open();
        Assert.Equal("Menu", Driver.SceneName);
        Commands.Click("Tutorial");
        Assert.Equal("NewTutor", Driver.SceneName);
    }

    [Fact]
    public void SignInMapsTheDeviceToAUserThenChecksCoffeeAndTheStoredPromo()
    {
        PlayerPrefs.SetString("promotext", "CONTEST");
        Open();
        // The line after an exact request line is its response. Substring(9) strips the
        // nine-character "[www] -> " prefix to leave the JSON.
        int auth = Lines.IndexOf("[www] POST " + Api + "auth deviceId=" + Driver.DeviceId);
        string id = JsonUtility.FromJson<PostAuthorization>(Lines[auth + 1].Substring(9)).userId;
        Assert.Equal(id, ClientServer.userIdClient);
        Assert.Equal(id, ClientServer.idPlayer);
        // A user without a nickname reads as the text "false", and FirstScreen stays shown.
        Assert.Equal("false", ClientServer.namePlayer);
        Assert.True(Find("FirstScreen").activeSelf);
        Assert.True(Printed("GET " + Api + "info/coffee?userId=" + id));
        // The promotext stored before Open is resent with checkContest, and the server's
        // acceptance sets promo to 1.
        Assert.True(Printed("GET " + Api + "checkContest?userId=" + id + "&promo=CONTEST"));
        Assert.Equal(1, PlayerPrefs.GetInt("promo"));
        // Clearing the id and regaining focus must trigger a new auth, and the same device id must
        // map back to the same user.
        ClientServer.userIdClient = null;
        Lines.Clear();
        Driver.Focus(true);
        Commands.Wait(0.1f);
        Assert.True(Printed("[www] POST " + Api + "auth deviceId=" + Driver.DeviceId));
        Assert.Equal(id, ClientServer.userIdClient);
    }

    [Fact]
    public void OnlyAHigherServerVersionOpensTheStorePage()
    {
        Open();
        Assert.True(Printed("GET " + Api + "info/version?device=android"));
        Assert.DoesNotContain(Lines, l => l.StartsWith("[url]"));
        // The server had to be stopped first, or Serve could not bind the port. Version 3 printed
        // no link, and version 4 must open a store link.
        StopServer();
        WebApplication newer = Serve("4");
        try
        {
            Open();
            Assert.Contains(Lines, l => l.StartsWith("[url]") && l.Contains("details?id="));
        }
        finally { Stop(newer); }
    }

    [Fact]
    public void TheNicknameIsSentFromTheNamePopupUnlessEmptyOrTaken()
    {
        // A random nine-character name stays free on the shared server, so the first send cannot
        // answer EXISTS.
        string name = "N" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Open();
        Commands.Click("EnterName");
        Assert.Null(Find("FirstScreen"));
        // An empty name is never posted.
        Commands.Type("NameInput", "");
        Commands.Click("SendName");
        Assert.False(Printed("changeName"));
        Commands.Type("NameInput", name);
        Commands.Click("SendName");
        Assert.True(Printed("[www] POST " + Api + "changeName userId=" + ClientServer.idPlayer + "&screenName=" + name));
        Assert.Null(Find("NamePopup"));
        Assert.Equal(name, ClientServer.namePlayer);
        // Reopening keeps the name, and FirstScreen no longer appears.
        Open();
        Assert.Null(Find("FirstScreen"));
        Assert.Equal(name, ClientServer.namePlayer);
        // A new device id signs in as a new user, so the same name now comes back EXISTS, the
        // popup stays and the name stays "false".
        Driver.DeviceId += "b";
        Open();
        Commands.Click("EnterName");
        Commands.Type("NameInput", name);
        Commands.Click("SendName");
        Assert.True(Printed("{\"status\":\"EXISTS\"}"));
        Assert.True(Find("NamePopup").activeSelf);
        Assert.Equal("false", ClientServer.namePlayer);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "android")]
    [InlineData(RuntimePlatform.IPhonePlayer, "ios")]
    [InlineData(RuntimePlatform.WindowsEditor, null)]
    public void ThePushTokenIsSentAfterSignInOnPhones(RuntimePlatform platform, string device)
    {
        // The device parameter is "android" or "ios", and the editor platform sends no
        // changePushId at all.
        Driver.Platform = platform;
        Open();
        Assert.Equal(device != null, Printed("changePushId"));
        if (device != null)
            Assert.True(Printed("[www] POST " + Api + "changePushId userId=" + ClientServer.idPlayer + "&pushToken=push-" + Driver.DeviceId + "&device=" + device));
    }

    /// <summary>
    /// Play's server grants 2 energy, so the first two starts each spend one and load Level1, and
    /// the third is refused.
    /// </summary>
    [Fact]
    public void StartShowsAnAdSpendsAnEnergyAndLoadsTheRaceUntilNoEnergy()
    {
        Open();
        Text energy = Find("Energy").GetComponent<Text>();
        int before = int.Parse(energy.text);
        Commands.Click("Start");
        Assert.True(Printed("[www] POST " + Api + "start userId=" + ClientServer.userIdClient));
        Assert.True(Printed("[ad] interstitial"));
        // The counter drops by one as soon as Start is clicked, before the race scene loads.
        Assert.Equal((before - 1).ToString(), energy.text);
        Assert.True(Find("LoadBar").activeSelf);
        Commands.Wait(0.2f);
        Assert.Equal("Level1", Driver.SceneName);
        Menu();
        Commands.Click("Start");
        Commands.Wait(0.2f);
        Menu();
        // Clearing makes the ad check cover only the third, refused start, which must show no ad
        // and keep the Main panel.
        Lines.Clear();
        Commands.Click("Start");
        Commands.Wait(0.5f);
        Assert.True(Printed("{\"status\":\"NO ENERGY\"}"));
        Assert.False(Printed("[ad]"));
        Assert.Equal("Menu", Driver.SceneName);
        Assert.True(Find("Main").activeSelf);
    }

    [Fact]
    public void ACompetitionSpendsACoffeeThenTheButtonGreysWithoutCoffee()
    {
        Open();
        EarnCoffee();
        Lines.Clear();
        Commands.Click("Competition");
        Commands.Wait(0.1f);
        Assert.True(Printed("[www] POST " + Api + "setCoffee userId=" + ClientServer.userIdClient));
        // Single throws unless exactly one ad line was printed, so one interstitial, and no
        // rewarded video, ran.
        Assert.Equal("[ad] interstitial", Lines.Single(l => l.StartsWith("[ad]")));
        Commands.Wait(0.2f);
        Assert.Equal("LevelCompetition", Driver.SceneName);
        Lines.Clear();
        Menu();
        // With the one coffee spent, the label is grey and the menu asks the server about
        // isLockedAd.
        Assert.Equal(Grey, ColorOf("CompetitionText"));
        Assert.True(Printed("GET " + Api + "info/isLockedAd?userId=" + ClientServer.userIdClient));
    }

    [Fact]
    public void WithThePromoFlagTheCompetitionButtonStartsARaceAtOnce()
    {
        PlayerPrefs.SetInt("promo", 1);
        Open();
        Lines.Clear();
        Commands.Click("Competition");
        // With promo set, no coffee request of any kind is made, and a normal race loads.
        Assert.False(Printed("coffee"));
        Commands.Wait(0.2f);
        Assert.Equal("Level1", Driver.SceneName);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void WithoutCoffeeThePopupOffersAnAdForOne(bool watch)
    {
        Open();
        Commands.Click("Competition");
        // With zero coffee the popup appears. Only watching produces the rewarded video, the
        // coffeeUp post and its {"coffee":1} answer.
        Assert.True(Find("Popup").activeSelf);
        Commands.Click(watch ? "WatchAd" : "ClosePopup");
        Commands.Wait(0.1f);
        Assert.Null(Find("Popup"));
        Assert.Equal(watch, Printed("[ad] rewarded video"));
        Assert.Equal(watch, Printed("[www] POST " + Api + "coffeeUp userId=" + ClientServer.idPlayer));
        Assert.Equal(watch, Printed("[www] -> {\"coffee\":1}"));
        Assert.Equal("1", TextOf("Energy"));
    }

    [Fact]
    public void TheCounterAndTheButtonFollowTheServersCoffee()
    {
        Open();
        EarnCoffee();
        Lines.Clear();
        Open();
        // After a reopen the counter and colour come from the server's stored coffee, and no
        // isLockedAd request is made while coffee is left.
        Assert.Equal("1", TextOf("Energy"));
        Assert.Equal(Orange, ColorOf("CompetitionText"));
        Assert.False(Printed("isLockedAd"));
    }

    /// <summary>
    /// CONTEST is the only contest code Play's server is given, so only it sets promo 1, stores
    /// promotext and gives PromoImage the colour 116,255,152.
    /// </summary>
    [Theory, InlineData("CONTEST", true), InlineData("NOPE", false)]
    public void APromoCodeIsCheckedByTheServer(string code, bool valid)
    {
        Open();
        Commands.Click("Settings");
        Commands.Type("Promo", code);
        Commands.Click("SendPromo");
        Assert.True(Printed("GET " + Api + "checkContest?userId=" + ClientServer.idPlayer + "&promo=" + code));
        Assert.Equal(valid ? 1 : 0, PlayerPrefs.GetInt("promo"));
        Assert.Equal(valid, PlayerPrefs.HasKey("promotext"));
        Assert.Equal(valid, new Color32(116, 255, 152, 255).Equals((Color32)Find("PromoImage").GetComponent<Image>().color));
    }

    [Fact]
    public void ShareFromTheMenuSharesTheServersBanner()
    {
        Open();
        Commands.Click("Share_vk");
        // The banner post names forestGamp0, and the id from its response must appear in the
        // shared banner link.
        int banner = Lines.IndexOf("[www] POST " + Api + "banner userId=" + ClientServer.userIdClient + "&bannerName=forestGamp0");
        string id = JsonUtility.FromJson<BannerResponse>(Lines[banner + 1].Substring(9)).id;
        Assert.Contains("[share] vk " + Api + "banner?id=" + id, Lines);
    }

    [Fact]
    public void WithoutAnAnswerTheErrorShowsAndSignInIsRetriedUntilTheServerAnswers()
    {
        // With the server stopped, Open's 0.5 s wait sees the error panel, more than ten auth
        // retries and the id "1" held until an answer arrives.
        StopServer();
        Open();
        Assert.True(Find("Error").activeSelf);
        Assert.True(Lines.Count(l => l.StartsWith("[www] POST " + Api + "auth")) > 10);
        Assert.Equal("1", ClientServer.userIdClient);
        // Version 3 matches the default server, so no store link interferes. Within 0.2 s the
        // retried sign-in succeeds, the error hides and a real id replaces "1".
        WebApplication back = Serve("3");
        try
        {
            Commands.Wait(0.2f);
            Assert.Null(Find("Error"));
            Assert.NotEqual("1", ClientServer.userIdClient);
            Assert.True(Find("FirstScreen").activeSelf);
        }
        finally { Stop(back); }
    }
}
