/*
 * Fills an Image by the given fraction; LaunchAsyncLevel passes in the scene-load progress each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevelBar : MonoBehaviour
{

    public Image progress;

    public void ChangeProgress(float amount)
    {
        progress.fillAmount = amount;
    }
}
