/*
 * Highlights one distance label and requests its leaderboard, using the object's name both as the
 * distance number and as the request key.
 */
using UnityEngine;
using UnityEngine.UI;


public class LeaderboardSwich : MonoBehaviour {

    public ClientServer client;
    /// <summary>
    /// This field is static, so all instances share one highlighted label, and selecting a new one
    /// turns the previous one black.
    /// </summary>
    static Text currentDistance;


    private void Start()
    {
        
    }

    public void SwichDistance()
    {
        if (currentDistance)
        {
            currentDistance.color = new Color32(0, 0, 0, 255);
        }

        GetComponent<Text>().color = new Color32(255, 99, 37, 255);
        currentDistance = GetComponent<Text>();

        // The name must parse as an integer, or int.Parse throws. For example, "200" sends
        // "200Test", 1 and 200.
        client.GetResultLeaderBoardMode(gameObject.name + "Test", 1, int.Parse(gameObject.name));


    }

}
