/*
 * Moves an audio source's pitch toward a given value by one tenth per call.
 */
using UnityEngine;

[System.Serializable]
public class AudioControll
{
    public AudioSource audioSourse;
    float level;

    public void ValueLevel(float value)
    {
        // The band is uneven: pitch rises when the value is more than 0.05 above the level and
        // falls only when it is more than 0.2 below. For example, level 1.0 and value 1.1 gives
        // 1.1.
        if (value - level > 0.05f)
        {
            level = Mathf.Round((level + 0.1f) * 10f) / 10f;
        }
        else if (value - level < -0.2f)
        {
            level = Mathf.Round((level - 0.1f) * 10f) / 10f;
        }
        audioSourse.pitch = level;
    }

    public void SetPitchLevel(float value)
    {
        level = value;
        audioSourse.pitch = level;
    }
}
