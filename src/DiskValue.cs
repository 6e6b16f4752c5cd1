/*
 * Shows the PlayerPrefs float named by nameValue in the child text object called Value, or 0 when
 * the key is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DiskValue : MonoBehaviour 
{
    Text valueText;
    float value;

    public string nameValue;

    void Start()
    {
        valueText = transform.FindChild("Value").GetComponent<Text>();

        value = 0;
        valueText.text = value.ToString("##.#");

        if (PlayerPrefs.HasKey(nameValue))
        {
            value = PlayerPrefs.GetFloat(nameValue);
            valueText.text = value.ToString("##.#");
        }
    }

    /// <summary>
    /// Counts the shown value up in six steps 0.16 s apart. Each step adds 10 or 11, because the
    /// integer Random.Range excludes its maximum.
    /// </summary>
    IEnumerator ValuePlusEffect()
    {
        for (int q = 0; q < 6;q++ )
        {
            yield return new WaitForSeconds(0.16f);
            value += Random.Range(10, 12);
            valueText.text = value.ToString();

        }
    }
}
