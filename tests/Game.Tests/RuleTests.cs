/*
 * Checks game rules directly: mark timing, time formatting, pace, the swipe multiplier, stage
 * times, stored bests, leaderboard categories, bottle placement, barrier hits, the AfterTutor
 * counter and footstep pitch. Plain objects are built where possible. Tests that need a scene
 * start Level1 with Driver.Start and pick out a component with InScene, and some reach private
 * methods by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    public RuleTests() { PlayerPrefs.Save(); }

    /// <summary>
    /// The first object carrying T wins, and First throws if the scene has none.
    /// </summary>
    static T InScene<T>() { return Driver.Objects.Select(o => o.GetComponent<T>()).First(c => c != null); }

    [Fact]
    public void MarksAreTimedInOrderOnePerCall()
    {
        GameResult result = new GameResult();
        float time = 0;
        // Only one mark is recorded per call. Call 2 (y 120) records the first, call 3 records the
        // second although y was already past it, and call 5 (y 250) records the third because y
        // 199 on call 4 fell short.
        foreach (float y in new float[] { 49, 120, 120, 199, 250, 300 }) result.TimeDistance(y, ++time);
        Assert.Equal(new float[] { 2, 3, 5 }, new[] { result.firstTime, result.secondTime, result.thirdTime });
    }

    [Theory]
    [InlineData(12.5f, true, "12'50''")]
    [InlineData(3.05f, true, "3'05''")]
    [InlineData(7f, true, "7'0''")]
    [InlineData(8.099995f, true, "8'10''")]
    [InlineData(4.997f, true, "5'0''")]
    [InlineData(12.5f, false, "12")]
    public void TimesAreShownAsSecondsAndHundredths(float time, bool residue, string shown)
    {
        // Traced cases: 12.5 gives "12'50''" and 3.05 gives "3'05''". 8.099995 rounds to "8'10''",
        // and 4.997 carries over to "5'0''". Without residue only the whole seconds remain.
        Assert.Equal(shown, GameResult.ReturnStringTime(time.ToString(), residue));
    }

    [Fact]
    public void ThePaceComparesTheTimeLeftWithTheMetresLeft()
    {
        GameResult result = new GameResult();
        // The first call only sets the reference. Afterwards the result is above 1 when little
        // time was spent for the metres, and below 1 after a large drop in time.
        result.GetCoefficientMovement(120.4f, 22.8f);
        Assert.True(result.GetCoefficientMovement(122, 22.7f) > 1);
        Assert.True(result.GetCoefficientMovement(123.6f, 10) < 1);
    }

    [Theory]
    [InlineData(50, 2)]
    [InlineData(200, 1.75)]
    [InlineData(450, 1.35)]
    [InlineData(800, 1.1)]
    public void SwipeMultiplierFollowsItsFourSpans(float length, float multiplier)
    {
        // Lengths are fractions of 1000 with bounds 0.1, 0.3 and 0.6, interpolated linearly. For
        // example, 0.45 lies halfway between 0.3 and 0.6, giving 1.35 between 1.5 and 1.2, and 0.8
        // gives 1.1 between 1.2 and 1.
        Assert.Equal(multiplier, new MultiplierSpeed(1000, 2, 1.5f, 1.2f, 1, 0.1f, 0.3f, 0.6f).ReturnMultiplier(length), 4);
    }

    [Fact]
    public void EachStageHasLessTimeDownToTheLastEntry()
    {
        Driver.Start("Level1");
        Commands.Wait(0.5f);
        Assert.Equal(35, GameLoop.timeOfLife);
        GameLoop loop = InScene<GameLoop>();
        // Each Restart takes 2 seconds off, from 32 down to 12, and further restarts stay at the
        // last entry, 12.
        Assert.Equal(new float[] { 32, 30, 28, 26, 24, 22, 20, 18, 16, 14, 12, 12, 12 },
            Enumerable.Range(0, 13).Select(i => { loop.Restart(); return GameLoop.timeOfLife; }));
    }

    [Fact]
    public void BestsKeepTheLowerOrHigherValue()
    {
        CongratulationsGame results = new GameObject().AddComponent<CongratulationsGame>();
        foreach (float v in new float[] { 5, 7, 3 })
        {
            // true keeps the lowest value seen and false the highest, so 5, 7, 3 leave 3 and 7.
            results.AddValueToMemory("low", v, true);
            results.AddValueToMemory("high", v, false);
        }
        Assert.Equal(3, PlayerPrefs.GetFloat("low"));
        Assert.Equal(7, PlayerPrefs.GetFloat("high"));
    }

    [Theory]
    [InlineData(0, "50Test")]
    [InlineData(1, "50TestPromo")]
    public void AMarkNotReachedKeepsTheStoredBest(int promo, string category)
    {
        PlayerPrefs.SetInt("promo", promo);
        PlayerPrefs.SetFloat("Time100Test", 20);
        PlayerPrefs.SetFloat("Time200Test", 30);
        Driver.Start("Level1");
        Driver.Frame();
        // A result reaching only the first mark stores Time50Test, keeps the other bests and posts
        // to the 50 category, with "Promo" added when promo is 1.
        InScene<CongratulationsGame>().SetResult(0, new GameResult { firstTime = 9 }, 60, false);
        Assert.Equal(new float[] { 9, 20, 30 }, new[] { "Time50Test", "Time100Test", "Time200Test" }.Select(PlayerPrefs.GetFloat));
        Assert.True(Printed("category=" + category + "&"));
        Assert.False(Printed("category=100"));
    }

    [Fact]
    public void ABottleIsPlacedByTheStageChanceNeverAtZeroAndNotAfterThree()
    {
        Driver.Start("Level1");
        Driver.Frame();
        // Stage 11 makes placement certain here, at one of the four heights listed.
        GameLoop.stage = 11;
        Commands.Wait(0.5f);
        GameObject bottle = Driver.Objects.First(o => o.name == "Bottle(Clone)");
        Assert.True(bottle.activeSelf);
        Assert.Contains(bottle.transform.position.y, new float[] { 70, 110, 150, 190 });
        bottle.SetActive(false);
        MethodInfo cast = typeof(ManagerEnvironment).GetMethod("CastBottle", BindingFlags.NonPublic | BindingFlags.Instance);
        ManagerEnvironment environment = InScene<ManagerEnvironment>();
        // A chance of 0 never places the bottle in 1000 tries, and a held coffee count of 3 blocks
        // it even at 100.
        for (int i = 0; i < 1000; i++) cast.Invoke(environment, new object[] { (byte)0 });
        Assert.False(bottle.activeSelf);
        GameLoop.coffee = 3;
        cast.Invoke(environment, new object[] { (byte)100 });
        Assert.False(bottle.activeSelf);
    }

    [Fact]
    public void TheDrinkRollFollowsTheDrinksTakenAndKeepsTheLastStagePastTheTable()
    {
        Driver.Start("Level1");
        Commands.Wait(0.5f);
        GameLoop loop = InScene<GameLoop>();
        GameObject bottle = Driver.Objects.First(o => o.name == "Bottle(Clone)");
        GameLoop.stage = 11;
        GameLoop.coffee = 1;
        int placed = 0;
        for (int i = 0; i < 10; i++)
        {
            bottle.SetActive(false);
            loop.Restart();
            Commands.Wait(0.3f);
            if (bottle.activeSelf) placed++;
        }
        // With one drink taken, ten restarts must place the bottle sometimes but not every time.
        Assert.InRange(placed, 1, 9);
    }

    [Theory]
    [InlineData(true, false, false, 0, true)]
    [InlineData(true, true, false, 1, true)]
    [InlineData(false, false, true, 1, false)]
    public void JumpsClearLowBarriersAndPowBarriersHitOnce(bool jump, bool high, bool pow, int hits, bool stays)
    {
        Driver.Start("Level1");
        Commands.Wait(0.5f);
        // Takes an active barrier in the centre lane, where the player is then moved.
        Barrier barrier = Driver.Objects.Select(o => o.GetComponent<Barrier>()).First(b => b != null && b.gameObject.activeInHierarchy && b.transform.position.x == 0);
        barrier.isHigh = high;
        barrier.isPow = pow;
        Player.jump = jump;
        GameLoop.player.transform.position = barrier.transform.position;
        Commands.Wait(0.1f);
        Assert.Equal(hits, PlayerPrefs.GetFloat("countBarrierCollision"));
        Assert.Equal(stays, barrier.gameObject.activeSelf);
        // A hit spawns Pow for a pow barrier and Bam otherwise. A pow hit also switches the
        // barrier off.
        Assert.Equal(hits == 1, Find(pow ? "Pow(Clone)" : "Bam(Clone)") != null);
    }

    [Fact]
    public void AfterTutorIsCountedForTheFirstThreeRuns()
    {
        for (int i = 0; i < 4; i++) SaveToMemory.SetAfterTutor();
        Assert.Equal(3, PlayerPrefs.GetInt("AfterTutor"));
        // The counter stops at 3, so the fourth call prints nothing, and the three event lines are
        // all the captured output.
        Assert.Equal(new[] { 1, 2, 3 }.Select(n => "[event] AfterTutor AfterTutor=" + n), Lines);
    }

    [Fact]
    public void FootstepPitchTakesASetLevelAndStepsTowardsTheSpeed()
    {
        AudioControll audio = new AudioControll { audioSourse = new GameObject().AddComponent<AudioSource>() };
        audio.SetPitchLevel(0.5f);
        Assert.Equal(0.5f, audio.audioSourse.pitch);
        // Each ValueLevel moves the pitch 0.1 towards the value: 0.5 to 0.6 for 0.6, no change for
        // 0.5, down to 0.5 for 0.3 and back up to 0.6 for 1.
        float[] pitches = new float[] { 0.6f, 0.5f, 0.3f, 1 }.Select(v => { audio.ValueLevel(v); return audio.audioSourse.pitch; }).ToArray();
        Assert.Equal(new[] { 0.6f, 0.6f, 0.5f, 0.6f }, pitches);
        audio.SetPitchLevel(2.1f);
        audio.ValueLevel(3);
        // The same 0.1 step applies beyond the earlier range: 2.1 rises to 2.2, and 0.7 falls to
        // 0.6.
        Assert.Equal(2.2f, audio.audioSourse.pitch);
        audio.SetPitchLevel(0.7f);
        audio.ValueLevel(0);
        Assert.Equal(0.6f, audio.audioSourse.pitch);
    }
}
