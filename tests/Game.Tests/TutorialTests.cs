/*
 * Drives the tutorial from a fresh start with simulated swipes and clicks, checking the act
 * counter after each step until the menu scene loads.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Play
{
    void RunToStop()
    {
        // Swipes upward until GameLoopTutor.begin turns false, with a cap of 40 swipes.
        for (int i = 0; i < 40 && GameLoopTutor.begin; i++) Commands.Swipe(300, 1500, 300, 300, 0.3f);
        Commands.Wait(1);
    }

    [Fact]
    public void FirstStartPlaysTheActsInOrderThenOpensTheMenu()
    {
        Open(tutorDone: false);
        Assert.Equal("NewTutor", Driver.SceneName);
        Assert.NotNull(Find("Slider"));
        Commands.Swipe(300, 1500, 300, 300, 0.3f);
        Assert.Equal(2, TutorControl.actNumber);
        Commands.Swipe(800, 1500, 800, 300, 0.3f, 1);
        Assert.Equal(3, TutorControl.actNumber);
        RunToStop();
        // After a run stops, a swipe alone leaves the act at 3; only after Continue is clicked
        // does the next swipe advance it.
        Commands.Swipe(200, 1000, 800, 1000, 0.3f);
        Assert.Equal(3, TutorControl.actNumber);
        Assert.True(Commands.Click("Continue"));
        Commands.Swipe(200, 1000, 800, 1000, 0.3f);
        // Act 4 is checked through the saved NewTutor preference instead of
        // TutorControl.actNumber.
        Assert.Equal(4, PlayerPrefs.GetInt("NewTutor"));
        RunToStop();
        Commands.Swipe(800, 1000, 200, 1000, 0.3f);
        Assert.Equal(5, TutorControl.actNumber);
        RunToStop();
        Commands.Swipe(500, 500, 500, 1500, 0.3f);
        Assert.Equal(5, TutorControl.actNumber);
        Assert.True(Commands.Click("Continue"));
        Commands.Swipe(500, 500, 500, 1500, 0.3f);
        Assert.Equal(6, TutorControl.actNumber);
        RunToStop();
        Commands.Click("Continue");
        Commands.Wait(0.5f);
        Assert.Equal("Menu", Driver.SceneName);
        Assert.Equal(6, PlayerPrefs.GetInt("NewTutor"));
    }
}
