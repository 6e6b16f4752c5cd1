using UnityEngine;
using UnityEngine.UI;

public class CongratulationsCompetition : MonoBehaviour {

    public Text stage;
    public Text meters;
	public Text maximumSpeed;
    public ClientServerInGame client;

    public void SetResult(int stageNumber, float metersEnter, GameResult gameResult)
    {
        // Stage is stored from 0 and shown from 1.
        stage.text = (stageNumber + 1).ToString();

        // The "##" format shows nothing for 0, and the server gets the same string.
        meters.text = metersEnter.ToString("##");

		maximumSpeed.text = gameResult.maximumSpeed.ToString("##.#");
		client.PostResultCompetition(metersEnter.ToString("##"));
    }
}
