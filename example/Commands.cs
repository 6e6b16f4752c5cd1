// The example plays Unity's part: the player's typed input (touches, keys, clicks, typing) and
// what is printed of the game's state. No game rule lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>One typed command; "#" starts a comment.</summary>
    public static void Run(string line)
    {
        string[] a = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "wait": Wait(F(a[1])); break;
            case "click": Click(a[1]); break;
            case "type": Type(a[1], string.Join(" ", a.Skip(2))); break;
            case "swipe": Swipe(F(a[1]), F(a[2]), F(a[3]), F(a[4]), F(a[5]), a.Length > 6 ? int.Parse(a[6]) : 0); break;
            case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1]), F(a[2])); break;
            case "show": Show(); break;
            case "prefs": foreach (string p in PlayerPrefs.Lines()) Driver.Print("[prefs] " + p); break;
            case "scene": SceneManager.LoadScene(a[1]); Driver.Frame(); break;
            default: Driver.Print("[example] unknown command: " + a[0]); break;
        }
    }

    public static void Wait(float seconds) { Driver.Run(seconds); }

    /// <summary>Taps the active, enabled Button on the object of that name.</summary>
    public static bool Click(string name)
    {
        GameObject go = GameObject.Find(name);
        Button button = go != null ? go.GetComponent<Button>() : null;
        if (button == null || !button.enabled)
        {
            Driver.Print("[example] no button to click: " + name);
            return false;
        }
        button.onClick.Invoke();
        Driver.Frame();
        return true;
    }

    public static void Type(string name, string text)
    {
        GameObject go = GameObject.Find(name);
        if (go != null && go.GetComponent<Text>() != null) go.GetComponent<Text>().text = text;
        else Driver.Print("[example] no text field: " + name);
    }

    /// <summary>A touch from (x1, y1) to (x2, y2) in screen pixels, frame by frame; finger 1 moves
    /// while a first finger rests. The event system hands it to the scene's pointer handlers.</summary>
    public static void Swipe(float x1, float y1, float x2, float y2, float seconds, int finger = 0)
    {
        int n = Math.Max(2, (int)Math.Round(seconds / Driver.FrameTime));
        Vector2 last = new Vector2(x1, y1);
        for (int i = 0; i <= n; i++)
        {
            Vector2 p = new Vector2(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n);
            Driver.Touches.Clear();
            if (finger == 1) Driver.Touches.Add(new Touch { fingerId = 0, position = new Vector2(x1, y1), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
            Driver.Touches.Add(new Touch { fingerId = finger, position = p, phase = i == 0 ? TouchPhase.Began : i == n ? TouchPhase.Ended : TouchPhase.Moved });
            PointerEventData data = new PointerEventData { position = p, delta = p - last };
            if (i == 0) Driver.Pointer<IPointerDownHandler>(h => h.OnPointerDown(data));
            else Driver.Pointer<IDragHandler>(h => h.OnDrag(data));
            if (i == n) Driver.Pointer<IDropHandler>(h => h.OnDrop(data));
            last = p;
            Driver.Frame();
        }
        Driver.Touches.Clear();
    }

    public static void Key(KeyCode key, float seconds)
    {
        Driver.Keys.Add(key);
        Driver.Run(Math.Max(seconds, Driver.FrameTime));
        Driver.Keys.Remove(key);
        Driver.Frame();
    }

    /// <summary>Each active object with a Text, as "name: text" (a child as "parent/name").</summary>
    public static List<string> Show()
    {
        List<string> lines = Driver.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Text>() != null)
            .Select(o => (o.transform.parent != null ? o.transform.parent.name + "/" : "") + o.name + ": " + o.GetComponent<Text>().text).ToList();
        foreach (string line in lines) Driver.Print(line);
        return lines;
    }
}
