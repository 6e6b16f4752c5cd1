using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
    [Fact]
    public void ARaceToTheFinishShowsAndStoresTheResult()
    {
        Open();
        StartRace();
        RunTo(200);
        Commands.Wait(2);
        Assert.Equal("200", TextOf("Meters"));
        Assert.True(Find("Continue").activeSelf);
        Assert.True(PlayerPrefs.GetFloat("Time200Test") > 0);
        Assert.True(Printed("[www] POST http://www.game-backend.example/api/leaderboard category=200Test"));
    }
}
