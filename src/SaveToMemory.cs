/*
 * Static helpers over PlayerPrefs, each saving straight after writing. One adds to a stored float.
 * The other counts plays after the tutorial up to 3 and reports each step as an analytics event.
 */
using UnityEngine;

public class SaveToMemory : MonoBehaviour
{
    //Добавляет к значению из памяти значение value
    public static void PlusValueToMemory(string nameValue, float value)
    {
        if (PlayerPrefs.HasKey(nameValue))
        {
            // A missing key is written as value, the same as adding to zero.
            PlayerPrefs.SetFloat(nameValue, PlayerPrefs.GetFloat(nameValue) + value);
        }
        else
        {
            PlayerPrefs.SetFloat(nameValue, value);
        }
        PlayerPrefs.Save();
    }

    public static void SetAfterTutor()
    {
        if (PlayerPrefs.HasKey("AfterTutor"))
        {
            int valFromMemor = PlayerPrefs.GetInt("AfterTutor");
            // The stored value goes 1, 2, 3 and then stops, so at most three events are sent.
            if (valFromMemor <= 2)
            {
                valFromMemor += 1;
                PlayerPrefs.SetInt("AfterTutor", valFromMemor);
                PlayerPrefs.Save();
                AppMetricaMethod.SendEventWichAttribute("AfterTutor", valFromMemor, "AfterTutor");
            }
        }
        else
        {
            PlayerPrefs.SetInt("AfterTutor", 1);
            PlayerPrefs.Save();
            AppMetricaMethod.SendEventWichAttribute("AfterTutor", 1, "AfterTutor");
        }
    }
}
