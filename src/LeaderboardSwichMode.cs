/*
 * Selects a leaderboard mode by highlighting its label and showing or hiding the three distance
 * tabs, with behaviour chosen by the object's name. The static currentMode lets a single highlight
 * move between instances, and the instance named WORLDWIDE seeds it in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardSwichMode : MonoBehaviour {

    public GameObject dist1;
    public GameObject dist2;
    public GameObject dist3;

    public ClientServer client;
    static Text currentMode;


    private void Start()
    {
        if (gameObject.name == "WORLDWIDE")
        {
            currentMode = GetComponent<Text>();

        }
        
    }

    /// <summary>
    /// COMPETITION hides the distance tabs and requests the competition board with -1 and 0.
    /// WORLDWIDE shows the tabs and hands the request to dist3. Any other name only shows the tabs
    /// and recolours them, sending no request.
    /// </summary>
    public void SwichDistance()
    {
        if (gameObject.name == "COMPETITION")
        {
            dist1.SetActive(false);
            dist2.SetActive(false);
            dist3.SetActive(false);
        }
        else
        {
            dist1.SetActive(true);
            dist2.SetActive(true);
            dist3.SetActive(true);
        }


        // Unity's bool test on the Text is false while it is unset or destroyed, so the first
        // selection only highlights itself.
        if (currentMode)
        {
            currentMode.color = new Color32(0, 0, 0, 255);
        }

        GetComponent<Text>().color = new Color32(255, 99, 37, 255);
        currentMode = GetComponent<Text>();


        if (gameObject.name == "WORLDWIDE")
        {
            // Worldwide selects the 200 distance tab, which requests the 200 board.
            dist3.GetComponent<LeaderboardSwich>().SwichDistance();


        }
        else if (gameObject.name == "COMPETITION")
        {
            client.GetResultLeaderBoardMode("competitionTest", -1, 0);
        }



    }
}
