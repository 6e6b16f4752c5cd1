/*
 * Keeps at most one of three lower-tab panels open, with its icon orange and the previous icon
 * black. Each Open method hides the panel that was open, turns its icon black, then colours and
 * shows its own. currentOpen and currentImageOpen are assigned together in each method, so testing
 * currentOpen also guards the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelDown : MonoBehaviour {

    public GameObject leaderBoard;
    public GameObject awards;
    public GameObject statistic;

    public Image imageLeaderboard;
    public Image imageAwards;
    public Image imageStatistic;

    GameObject currentOpen;
    Image currentImageOpen;
    Color32 colorOrange = new Color32(255,99,37,255);
    Color32 colorBlack = new Color32(0, 0, 0, 255);
    

    /// <summary>
    /// Reopening the tab that is already open hides it and shows it again, so it ends open and
    /// orange.
    /// </summary>
    public void OpenLeaderBoard()
    {
        if (currentOpen)
        {
            currentOpen.SetActive(false);
            
        }
        // On the first call both fields are still null, so nothing is recoloured.
        if (currentOpen)
        {
            currentImageOpen.color = colorBlack;
        }
        currentImageOpen = imageLeaderboard;
        currentImageOpen.color = colorOrange;
        currentOpen = leaderBoard;
        currentOpen.SetActive(true);

    }

    public void OpenStatistic()
    {
        if (currentOpen)
        {
            currentOpen.SetActive(false);
            
        }
        if (currentOpen)
        {
            currentImageOpen.color = colorBlack;
        }
        currentImageOpen=imageStatistic;
        currentImageOpen.color = colorOrange;

        currentOpen = statistic;
        currentOpen.SetActive(true);
    }

    public void OpenAwards()
    {
        if (currentOpen)
        {
            currentOpen.SetActive(false);

        }
        if (currentOpen)
        {
            currentImageOpen.color = colorBlack;
        }
        currentImageOpen = imageAwards;
        currentImageOpen.color= colorOrange;

        currentOpen = awards;
        currentOpen.SetActive(true);
    }

}
