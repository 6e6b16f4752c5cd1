/*
 * Shows progress by scaling a bar to the completed fraction, giving the first stage icons one
 * sprite, and setting the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveCountainer : MonoBehaviour
{
	public Transform progress;
	public Image[] iconProgress;
	public Text text;
	
	public void SetProgress(float currentProgress, int maxProgress, int progressStage, Sprite icon, string textString)
	{
		// Division is in float, so 3 of 4 gives scale 0.75.
		progress.localScale = new Vector3(currentProgress/maxProgress, 1, 1);

		if(progressStage > 0)
		{
			// progressStage must not exceed iconProgress.Length.
			for (int i = 0; i < progressStage; i++)
			{
				iconProgress[i].sprite = icon;
			}
		}
		
		text.text = textString;
	}

	public void SetText(string textStrng)
	{
		text.text = textStrng;
	}
}
