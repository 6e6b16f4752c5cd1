// The example plays Unity's part: these helpers make the scene objects that the scenes made in
// Unity's editor would hold, and the clips their animations would play. No game rule lives here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>A placeholder that only shows something: a panel, a Text or an Image.</summary>
    public static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Obj(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Picture(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    public static Button Btn(string name, GameObject parent, Action onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A board row with its "Number", "Name" and "Time" texts.</summary>
    public static GameObject Row(string name, GameObject parent)
    {
        GameObject row = Obj(name, parent);
        foreach (string child in new[] { "Number", "Name", "Time" }) Label(child, row);
        return row;
    }

    public static Collider Box(GameObject go, bool trigger, float width, float depth)
    {
        Collider box = go.AddComponent<Collider>();
        box.isTrigger = trigger;
        box.size = new Vector3(width, depth, 2);
        return box;
    }

    public static AudioSource Sound(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<AudioSource>();
    }
}

/// <summary>An animation clip on its object: at its end it sends the clip's event.</summary>
public class Clip : MonoBehaviour
{
    public float length = 1;
    public string endEvent;
    float elapsed;
    int lastFrame = -2;

    void Update()
    {
        if (Driver.FrameCount != lastFrame + 1) elapsed = 0;
        lastFrame = Driver.FrameCount;
        elapsed += Time.deltaTime;
        if (elapsed >= length && elapsed - Time.deltaTime < length) gameObject.SendMessage(endEvent);
    }
}

/// <summary>The player's clips: "Blend" runs it up the track (Blend metres a second), "Position"
/// is its lane, and the end of the jump clip sends the jump's end event.</summary>
public class PlayerClips : MonoBehaviour
{
    public float jumpLength = 0.8f;
    float jumpTime;

    void Update()
    {
        Animator animator = GetComponent<Animator>();
        Vector3 p = transform.position;
        transform.position = new Vector3(animator.GetInteger("Position"), p.y + animator.GetFloat("Blend") * Time.deltaTime, p.z);
        if (!animator.GetBool("Jump")) return;
        jumpTime += Time.deltaTime;
        if (jumpTime < jumpLength) return;
        jumpTime = 0;
        gameObject.SendMessage("JumpEnd");
    }
}

/// <summary>An animator's clips that start when a parameter takes a value and call the methods
/// their events name.</summary>
public class AnimatorClips : MonoBehaviour
{
    public List<(string parameter, int value, string[] events)> clips = new List<(string, int, string[])>();
    readonly HashSet<int> played = new HashSet<int>();

    void Update()
    {
        Animator animator = GetComponent<Animator>();
        for (int i = 0; i < clips.Count; i++)
        {
            var clip = clips[i];
            int value = animator.GetBool(clip.parameter) ? 1 : animator.GetInteger(clip.parameter);
            if (value != clip.value || !played.Add(i)) continue;
            foreach (string e in clip.events) gameObject.SendMessage(e);
        }
    }
}
