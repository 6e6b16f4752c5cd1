/*
 * Plays race scenes through Play's Open, StartRace and RunTo, and checks the countdown and timer,
 * swipe-driven speed read from the animator's "Blend" value, lanes and jumps, track pooling,
 * barriers, drinks, stage continuation, coffee claims, sharing, background tiles, audio settings,
 * screenshots, the grid and curve logging. Helpers read static GameLoop state and search
 * Driver.Objects, which also holds inactive objects, so pooled clones can be checked by their
 * "(Clone)" suffix. Finish brings a fresh race to its result screen: a run to 200 plus two seconds
 * for the results to appear. Some tests step single frames with Driver.Frame, and the competition
 * test counts each as 1/30 s.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests : Play
{
    static Animator Anim() { return GameLoop.player.GetComponent<Animator>(); }
    static float Blend() { return Anim().GetFloat("Blend"); }
    static float Y() { return GameLoop.player.transform.position.y; }
    /// <summary>
    /// Unlike Find, this also returns inactive pooled clones, in Driver.Objects order.
    /// </summary>
    static GameObject[] Clones(string name) { return Driver.Objects.Where(o => o.name.StartsWith(name) && o.name.EndsWith("(Clone)")).ToArray(); }
    /// <summary>
    /// Only active clones count, which shows which pooled tiles are switched on near the player.
    /// </summary>
    static float[] ActiveY(string name) { return Clones(name).Where(o => o.activeSelf).Select(o => o.transform.position.y).ToArray(); }
    static Color32 TimerColor() { return Find("Timer").GetComponent<UnityEngine.UI.Text>().color; }
    static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }
    void Finish() { Open(); StartRace(); RunTo(200); Commands.Wait(2); }

    [Fact]
    public void ARaceToTheFinishShowsAndStoresTheResult()
    {
        Open();
        StartRace();
        RunTo(200);
        Commands.Wait(2);
        Assert.Equal("200", TextOf("Meters"));
        Assert.True(Find("Continue").activeSelf);
        // Finishing stores a positive Time200Test best and posts to the 200Test leaderboard
        // category.
        Assert.True(PlayerPrefs.GetFloat("Time200Test") > 0);
        Assert.True(Printed("[www] POST http://www.game-backend.example/api/leaderboard category=200Test"));
    }

    [Fact]
    public void TimeOutShowsTheResultsWithoutContinue()
    {
        Open();
        StartRace();
        // After StartRace's five seconds, 37 more seconds exceed the 35 s timer, so the race times
        // out.
        Commands.Wait(37);
        Assert.False(GameLoop.begin);
        Assert.NotNull(Find("Results"));
        Assert.Null(Find("Continue"));
        Assert.True(Printed("[event] AfterTutor AfterTutor=1"));
        Assert.Equal(GameResult.ReturnStringTime("0", true), TextOf("Timer"));
        // A timed-out race stores no 200 m best and posts no leaderboard entry.
        Assert.False(PlayerPrefs.HasKey("Time200Test"));
        Assert.False(Printed("category=200Test"));
    }

    [Fact]
    public void AfterTheCountdownSwipesDownRunAndTheTimerShowsThePace()
    {
        Open();
        Commands.Click("Start");
        // At 3.5 s the countdown is still running, so a swipe leaves Blend and the footstep pitch
        // at 0 and the timer at 35'0''.
        Commands.Wait(3.5f);
        Commands.Swipe(300, 1700, 300, 100, 0.3f);
        Assert.False(GameLoop.begin);
        Assert.Equal(0, Blend());
        Assert.Equal("35'0''", TextOf("Timer"));
        AudioSource steps = Find("Main Camera").GetComponent<AudioSource>();
        Assert.Equal(0, steps.pitch);
        Commands.Wait(1);
        Assert.True(GameLoop.begin);
        Assert.Equal(255, TimerColor().r);
        Commands.Swipe(300, 1700, 300, 100, 0.3f);
        float one = Blend();
        Assert.True(one > 2);
        Assert.True(steps.pitch > 0.5f);
        // A second swipe, with its last argument 1, adds more than 2 on top of the first.
        Commands.Swipe(800, 1700, 800, 100, 0.3f, 1);
        float two = Blend();
        Assert.True(two > one + 2);
        Commands.Wait(1);
        // A second later the speed has decayed below 90% of the peak but is still above 1.
        Assert.InRange(Blend(), 1, two * 0.9f);
        RunTo(30);
        Commands.Wait(0.3f);
        // After running to 30 the timer shows a value in the thirties below the start, and its
        // green channel is full.
        Assert.Equal(255, TimerColor().g);
        Assert.StartsWith("3", TextOf("Timer"));
        Assert.NotEqual("35'0''", TextOf("Timer"));
    }

    [Theory]
    [InlineData(0, -3, 3)]
    [InlineData(1, 3, -3)]
    public void SideSwipesChangeLaneAndAnUpSwipeJumps(int inverted, int right, int left)
    {
        PlayerPrefs.SetInt("invertedControl", inverted);
        Open();
        StartRace();
        Commands.Swipe(200, 1000, 800, 1000, 0.3f);
        Assert.Equal(right, Anim().GetInteger("Position"));
        Commands.Swipe(800, 1000, 200, 1000, 0.3f);
        Commands.Swipe(800, 1000, 200, 1000, 0.3f);
        Assert.Equal(left, Anim().GetInteger("Position"));
        Commands.Swipe(500, 800, 500, 1500, 0.2f);
        Assert.True(Player.jump && Anim().GetBool("Jump"));
        Commands.Wait(1);
        Assert.False(Player.jump || Anim().GetBool("Jump"));
    }

    [Fact]
    public void TheTrackIsBuiltAndSwitchedOnAroundThePlayer()
    {
        Open();
        StartRace();
        // Beach1- tiles sit every 40 from 20 to 180, but only the two nearest the start are
        // active. The 14 Scene pieces are spaced by 15, and only 0 and 15 start on.
        Assert.Equal(new float[] { 20, 60, 100, 140, 180 }, Clones("Beach1-").Select(o => o.transform.position.y));
        Assert.Equal(new float[] { 20, 60 }, ActiveY("Beach1-"));
        Assert.Equal(14, Clones("Scene").Length);
        Assert.Equal(new float[] { 0, 15 }, ActiveY("Scene"));
        Assert.False(Clones("Bottle")[0].activeSelf);
        RunTo(100);
        Commands.Wait(0.3f);
        Assert.Equal(new float[] { 60, 100, 140 }, ActiveY("Beach1-"));
        // At y 100 the active tiles have moved up with the player: Beach1- at 60, 100 and 140, and
        // Scene at 75, 90 and 105.
        Assert.Equal(new float[] { 75, 90, 105 }, ActiveY("Scene"));
    }

    [Fact]
    public void HittingABarrierHalvesTheSpeedAndSlowsForTwoSeconds()
    {
        Open();
        StartRace();
        RunTo(50);
        float before = 0;
        // Steps single frames until the first barrier hit is counted, keeping Blend from the frame
        // before so the halving can be measured. The 0.49 lower bound leaves room for one frame's
        // decay.
        for (int i = 0; i < 60 && PlayerPrefs.GetFloat("countBarrierCollision") == 0; i++)
        {
            before = Blend();
            Driver.Frame();
        }
        Assert.Equal(1, PlayerPrefs.GetFloat("countBarrierCollision"));
        Assert.InRange(Blend(), before * 0.49f, before * 0.5f);
        Assert.NotNull(Find("Bam(Clone)"));
        // speedMove is private, so it is read by reflection. It is 0.7 right after the hit and
        // back to 1.2 two seconds later.
        FieldInfo speedMove = typeof(GameLoop).GetField("speedMove", BindingFlags.NonPublic | BindingFlags.Instance);
        GameLoop loop = Find("Game Manager").GetComponent<GameLoop>();
        Assert.Equal(0.7f, speedMove.GetValue(loop));
        Commands.Wait(2);
        Assert.Equal(1.2f, speedMove.GetValue(loop));
    }

    [Fact]
    public void AnEnergyDrinkIsCountedAndItsPlusStored()
    {
        Open();
        StartRace();
        GameObject drink = Clones("Bottle")[0];
        // Moving the pooled bottle to x 0, y 10 and switching it on puts it in the player's path
        // before the run.
        drink.transform.position = new Vector3(0, 10, 0);
        drink.SetActive(true);
        RunTo(10);
        Assert.Equal(1, GameLoop.coffee);
        Assert.False(drink.activeSelf);
        Assert.NotNull(Find("PlusCoffee"));
        // countCoffee is stored only after the PlusCoffee effect, shown for about a second,
        // disappears.
        Assert.Equal(0, PlayerPrefs.GetFloat("countCoffee"));
        Commands.Wait(1);
        Assert.Null(Find("PlusCoffee"));
        Assert.Equal(1, PlayerPrefs.GetFloat("countCoffee"));
    }

    [Fact]
    public void ContinueStartsTheNextStageWithLessTimeOnANewTrack()
    {
        Finish();
        GameObject[] track = Clones("Beach1-");
        Assert.True(Commands.Click("Continue"));
        Assert.Null(Find("Results"));
        Assert.Equal(0, Y());
        // The second stage starts at y 0 with 32 seconds.
        Assert.Equal("32'0''", TextOf("Timer"));
        Assert.Equal(new float[] { 0, 15 }, ActiveY("Scene"));
        Commands.Wait(5);
        Assert.True(GameLoop.begin);
        // After the countdown none of the old Beach1- clones remain, so the track is rebuilt with
        // new objects.
        Assert.Empty(Clones("Beach1-").Intersect(track));
        Assert.Equal(new float[] { 20, 60 }, ActiveY("Beach1-"));
        RunTo(200);
        Commands.Wait(2);
        Assert.Equal("2", TextOf("Stage"));
    }

    [Fact]
    public void ToMenuClaimsTheDrinksWithTheStartCodeThenOpensTheMenu()
    {
        Finish();
        GameLoop.coffee = 2;
        Commands.Click("ToMenu");
        // The claim sends the first 24 characters of promoCode, and the server answers with the
        // count of 2 set on GameLoop.coffee.
        Assert.True(Printed("/api/setCoffee userId=" + ClientServer.idPlayer + "&promo=" + ClientServer.promoCode.Substring(0, 24)));
        Assert.True(Printed("-> {\"status\":\"OK\",\"count\":2}"));
        Commands.Wait(0.1f);
        Assert.Equal("Menu", Driver.SceneName);
    }

    [Fact]
    public void AFailedClaimShowsTheErrorAndIsSentAgainASecondLater()
    {
        Finish();
        GameLoop.coffee = 1;
        StopServer();
        Commands.Click("ToMenu");
        int frames = 0;
        // With the server down, the claim is posted again 30 to 32 frames after the first try,
        // about one second at 1/30 s a frame, while ErrorInGame and Sending show.
        while (Lines.Count(l => l.StartsWith("[www] POST http://www.game-backend.example/api/setCoffee")) < 2 && frames++ < 60)
            Driver.Frame();
        Assert.InRange(frames, 30, 32);
        Assert.True(Find("ErrorInGame").activeSelf);
        Assert.NotNull(Find("Sending"));
    }

    [Fact]
    public void AfterAContestRaceWithoutAStartCodeToMenuOpensTheMenu()
    {
        PlayerPrefs.SetInt("promo", 1);
        // With promo set, Competition loads a normal race. With no start code, ToMenu must still
        // reach the menu despite a coffee being held.
        ClientServer.promoCode = null;
        Open();
        Commands.Click("Competition");
        Commands.Wait(5);
        RunTo(200);
        Commands.Wait(2);
        GameLoop.coffee = 1;
        Assert.True(Commands.Click("ToMenu"));
        Commands.Wait(0.1f);
        Assert.Equal("Menu", Driver.SceneName);
    }

    [Fact]
    public void TheShareButtonTogglesItsPanelAndSharesABanner()
    {
        Finish();
        // Each click toggles SharePanel, and the third opens it again for the vk share.
        Commands.Click("SharingButton");
        Assert.NotNull(Find("SharePanel"));
        Commands.Click("SharingButton");
        Assert.Null(Find("SharePanel"));
        Commands.Click("SharingButton");
        Commands.Click("Share_vk");
        Assert.True(Printed("[share] vk http://www.game-backend.example/api/banner?id="));
    }

    [Fact]
    public void BackgroundTilesStayAroundTheCameraAndResetOnRestart()
    {
        Finish();
        float cam = Find("Main Camera").transform.position.y, one = Find("Earth1").transform.position.y;
        // Earth1 stays between 18.2 below and 20.2 above the camera, and Earth2 stays 19.2 from
        // it, compared to 3 decimals. Continue resets them to 0 and 19.2.
        Assert.InRange(one, cam - 18.2f, cam + 20.2f);
        Assert.Equal(19.2f, System.Math.Abs(Find("Earth2").transform.position.y - one), 3);
        Commands.Click("Continue");
        Assert.Equal(0, Find("Earth1").transform.position.y);
        Assert.Equal(19.2f, Find("Earth2").transform.position.y);
    }

    [Fact]
    public void MusicAndSoundFollowTheSettings()
    {
        // music 0 disables the Music source, and sound 1 leaves the Sound source enabled.
        PlayerPrefs.SetInt("music", 0);
        PlayerPrefs.SetInt("sound", 1);
        Open();
        StartRace();
        Assert.False(Find("Music").GetComponent<AudioSource>().enabled);
        Assert.True(Find("Sound").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void ACompetitionAddsTimeEachStageAndSendsTheDistanceAtTimeOut()
    {
        Open();
        SceneManager.LoadScene("LevelCompetition");
        Commands.Wait(5);
        RunTo(190);
        float left = 0;
        // Steps frames until the stage changes, keeping the time left on the frame before. After
        // the change the time is that value minus one 1/30 s frame plus 22.
        for (int i = 0; i < 30 && GameLoop.stage == 0; i++)
        {
            left = GameLoop.timeOfLife;
            Driver.Frame();
        }
        Assert.Equal(left - 1 / 30f + 22, GameLoop.timeOfLife, 3);
        // Waiting out the remaining time plus two seconds shows the competition results, and the
        // distance shown is sent as the leaderboard result.
        Commands.Wait(GameLoop.timeOfLife + 2);
        Assert.NotNull(Find("CompetitionResults"));
        Assert.Equal("2", TextOf("CompetitionStage"));
        Assert.True(Printed("/api/leaderboard category=competitionTest&country=all&userId=" + ClientServer.idPlayer + "&result=" + TextOf("CompetitionMeters") + "&verify="));
    }

    [Fact]
    public void GSavesAScreenshotUnderTheDataPath()
    {
        Open();
        // Driver is static and shared, so DataPath is put back to "." in finally even if an
        // assertion fails.
        Driver.DataPath = Driver.PrefsFolder;
        try
        {
            Commands.Key(KeyCode.G, 0);
            Assert.True(File.Exists(Path.Combine(Driver.PrefsFolder, "Screenshot.png")));
            Assert.True(Printed("[screenshot] " + Driver.PrefsFolder + "/Screenshot.png"));
        }
        finally { Driver.DataPath = "."; }
    }

    [Fact]
    public void TheGridDrawsItsLinesFromItsSettings()
    {
        Open();
        StartRace();
        LineRenderer line = Find("Grid").GetComponent<LineRenderer>();
        System.Func<Vector3[]> points = () => Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray();
        Assert.Equal(new[] { V(4.5f, 0), V(-4.5f, 0), V(-4.5f, 1), V(4.5f, 1), V(4.5f, 2), V(-4.5f, 2) }, points());
        LineRender grid = Find("Grid").GetComponent<LineRender>();
        grid.horizontal = false;
        grid.vertical = true;
        grid.countLine = 2;
        Driver.Frame();
        Assert.Equal(new[] { V(-4.5f, 0), V(-4.5f, 15), V(-3.5f, 15), V(-3.5f, 0) }, points());
        grid.horizontal = true;
        grid.countLine = 1;
        Driver.Frame();
        // Horizontal plus vertical with one line gives one horizontal stroke followed by one
        // vertical one.
        Assert.Equal(new[] { V(4.5f, 0), V(-4.5f, 0), V(-4.5f, 15), V(-4.5f, 0) }, points());
    }

    [Fact]
    public void TestFunctionLogsTheSwipeCurve()
    {
        Open();
        StartRace();
        int before = Lines.Count;
        Commands.Click("TestFunction");
        // Only "[log] " lines printed after the click are kept, with the prefix removed, and the
        // first and last values are checked to four decimals.
        string[] logged = Lines.Skip(before).Where(l => l.StartsWith("[log] ")).Select(l => l.Substring(6)).ToArray();
        Assert.Equal(824, logged.Length);
        Assert.Equal(1.98958f, float.Parse(logged[0]), 4);
        Assert.Equal(1.26719f, float.Parse(logged[823]), 4);
    }
}
