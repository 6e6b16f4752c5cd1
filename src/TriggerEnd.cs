/*
 * When any collider enters, sets the tutorial Animator bool that matches TutorControl.actNumber 3
 * to 6. Other act numbers do nothing.
 */
using UnityEngine;

public class TriggerEnd : MonoBehaviour {

	public Animator tutorControl;

	void OnTriggerEnter(Collider other)
	{
		if (TutorControl.actNumber == 3) {
			tutorControl.SetBool("2.5ActOff", true);
		}
		if (TutorControl.actNumber == 4) {
			tutorControl.SetBool("4ActEnter",true);
		}
		if (TutorControl.actNumber == 5) {
			tutorControl.SetBool("5ActEnter", true);
		}
		if (TutorControl.actNumber == 6) {
			tutorControl.SetBool("6ActEnter",true);
		}
	}
}
