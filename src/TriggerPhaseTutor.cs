/*
 * When any collider enters, stops the tutorial run by clearing GameLoopTutor.begin and zeroing
 * speedPlayer, then starts the act on TutorControl that matches actNumber 3 to 6. Other act
 * numbers are ignored.
 */
using UnityEngine;

public class TriggerPhaseTutor : MonoBehaviour {

	private GameLoopTutor gameLoop;
	public TutorControl tutorControl;

	
	public void Start () {
		// Needs an object named "Game Manager"; gameLoop stays null until this Start runs.
		gameLoop = GameObject.Find ("Game Manager").GetComponent <GameLoopTutor> ();
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if (TutorControl.actNumber == 3) {
			GameLoopTutor.begin =  false;
			tutorControl.Act3Begin ();
			gameLoop.speedPlayer = 0;
		}
		if (TutorControl.actNumber == 4) {
			GameLoopTutor.begin =  false;
			tutorControl.Act4Begin ();
			gameLoop.speedPlayer = 0;
		}
		if (TutorControl.actNumber == 5) {
			GameLoopTutor.begin =  false;
			gameLoop.speedPlayer = 0;
			tutorControl.Act5Begin ();
		}
		if (TutorControl.actNumber == 6) {
			GameLoopTutor.begin =  false;
			gameLoop.speedPlayer = 0;
			tutorControl.Act6Begin ();
		}
	}
}
