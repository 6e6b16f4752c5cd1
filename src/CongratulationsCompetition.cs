/*
 * Fills the competition result panel: the zero-based stage is shown plus one, metres are rounded
 * to whole units, maximum speed gets at most one decimal, and the rounded metres are posted to the
 * server.
 */
using UnityEngine;
using UnityEngine.UI;

public class CongratulationsCompetition : MonoBehaviour {

    public Text stage;
    public Text meters;
	public Text maximumSpeed;
    public ClientServerInGame client;

    public void SetResult(int stageNumber, float metersEnter, GameResult gameResult)
    {
        stage.text = (stageNumber + 1).ToString();

        // Whole metres, 0 included; the server gets the same string.
        meters.text = metersEnter.ToString("0");

		maximumSpeed.text = gameResult.maximumSpeed.ToString("0.#");
		client.PostResultCompetition(metersEnter.ToString("0"));
    }
}
