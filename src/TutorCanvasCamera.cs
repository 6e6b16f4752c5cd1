/*
 * Looks up the game loop and manager on "Game Manager" and stores them in static fields shared by
 * all instances. PhaseActiv handles only phase 1, where it shows woodRed and stops the player.
 */
using UnityEngine;

public class TutorCanvasCamera : MonoBehaviour {

	public static GameLoopTutor gameLoop;
	public static GameManagerTutor gameManager;
	
	public GameObject woodRed;
	public GameObject backWhiteNoise;
	public GameObject TextPhase1;
	public GameObject TextPhase2;

	void Start()
	{
		gameLoop = GameObject.Find ("Game Manager").GetComponent <GameLoopTutor> ();
		gameManager = GameObject.Find ("Game Manager").GetComponent <GameManagerTutor> ();
	}

	
	public void PhaseActiv(int number)
	{
		if (number==1) {
			woodRed.SetActive (true);
			gameLoop.speedPlayer = 0;
		}
	}
	
	
}
