// The start: plays Unity's part. It opens the game's first scene, "Menu", then reads typed
// commands (one a line) and prints what happens. Settings, as arguments NAME=VALUE or environment
// variables: PREFS_DIR (PlayerPrefs folder), DEVICE_ID, PLATFORM (Android by default).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Func<string, string, string> setting = (name, otherwise) =>
            args.Where(a => a.StartsWith(name + "=")).Select(a => a.Substring(name.Length + 1)).FirstOrDefault()
            ?? Environment.GetEnvironmentVariable(name) ?? otherwise;
        Driver.PrefsFolder = Path.GetFullPath(setting("PREFS_DIR", "prefs"));
        Driver.DeviceId = setting("DEVICE_ID", Driver.DeviceId);
        Driver.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), setting("PLATFORM", "Android"));
        Driver.DataPath = Environment.CurrentDirectory;
        Scenes.Register();
        Driver.Start("Menu");
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line);
    }
}
