/*
 * While this object is active, pressing Escape (also raised by the Android back button) returns to
 * the main menu. Opening the leaderboard selects the mode held in all.
 */
using UnityEngine;

public class LeaderboardInterface : MonoBehaviour {

    public InterfaceManager interfaceManager;
    public LeaderboardSwich dist50;
    public LeaderboardSwich dist100;
    public LeaderboardSwich dist200;
    public LeaderboardSwichMode competition;
    public LeaderboardSwichMode all;
    public LeaderboardSwichMode country;

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            interfaceManager.BackMain();
        }
    }

    public void OpenLeaderboard()
    {
        all.SwichDistance();

    }

}
