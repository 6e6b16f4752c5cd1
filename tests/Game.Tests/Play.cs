using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: the server stand-in runs on a free loopback port, reached
/// through http_proxy; each test is a fresh install (own PlayerPrefs folder and device id, seeded
/// random) with the printed lines captured.
/// </summary>
public abstract class Play : IDisposable
{
    static WebApplication server;
    static string url;
    static int devices;
    protected readonly List<string> Lines = new List<string>();

    static Play()
    {
        StartServer("http://127.0.0.1:0");
        Environment.SetEnvironmentVariable("http_proxy", url);
        Scenes.Register();
    }

    static void StartServer(string urls)
    {
        server = GameServer.ServerApp.Create(new[] { "--urls", urls, "--Energy", "2", "--ContestCodes", "CONTEST", "--Version", "3" });
        server.StartAsync().Wait();
        url = server.Urls.First();
    }

    /// <summary>The server stops answering until Dispose starts it again on the same port.</summary>
    protected static void StopServer()
    {
        server.StopAsync().Wait();
        server = null;
    }

    protected Play()
    {
        Driver.PrefsFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Driver.DeviceId = "device-" + ++devices + "-" + Guid.NewGuid().ToString("N").Substring(0, 6);
        Driver.Random = new System.Random(7);
        Driver.Platform = RuntimePlatform.Android;
        Driver.Touches.Clear();
        Driver.Keys.Clear();
        Driver.Print = Lines.Add;
    }

    public void Dispose()
    {
        if (server == null) StartServer(url);
        Directory.Delete(Driver.PrefsFolder, true);
    }

    /// <summary>Opens the app on the Menu scene; the tutorial counts as done unless asked.</summary>
    protected void Open(bool tutorDone = true)
    {
        if (tutorDone) PlayerPrefs.SetInt("NewTutor", 6);
        PlayerPrefs.Save();
        Driver.Start("Menu");
        Commands.Wait(0.5f);
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    protected bool Printed(string part) { return Lines.Any(l => l.Contains(part)); }

    /// <summary>From the menu: a normal race loads and its countdown ends.</summary>
    protected void StartRace()
    {
        Commands.Click("Start");
        Commands.Wait(5);
        Assert.Equal("Level1", Driver.SceneName);
    }

    /// <summary>Swipes down until the player passes the height or the time is up.</summary>
    protected void RunTo(float y)
    {
        for (int i = 0; i < 200 && GameLoop.begin && GameLoop.player.transform.position.y < y; i++)
            Commands.Swipe(300, 1700, 300, 100, 0.3f);
    }
}
