/*
 * Drives the tutorial's hint slider and the tutorial Animator on this object. Start fixes five
 * anchored slider positions and resets the static actNumber to 1. TriggerEnd, TriggerPhaseTutor
 * and BackButton read actNumber to choose an act-specific Animator bool. Each SliderAct method
 * places the slider, enables its Animator, clears the previous direction's bool and sets the next
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorControl : MonoBehaviour {

	public Animator slidirAnimator;
	public RectTransform sliderTransform;
	private Vector2 topDownLeft;
	private Vector2 topDownRight;
	private Vector2 rightLeft;
	private Vector2 leftRight;
	private Vector2 downTop;
	public GameObject arrow;
	public GameObject trigger;
	public GameObject woodRed;
	public static int actNumber;
	public Button backBatton;


	public void Start()
	{
		topDownLeft = new Vector2 (115, -155);
		topDownRight = new Vector2 (425, -155); 
		rightLeft = new Vector2 (425, -420); 
		leftRight = new Vector2 (115, -420); 
		downTop = new Vector2 (271, -480); 
		actNumber = 1;
	}

	public void SliderAct1_On()
	{
		sliderTransform.anchoredPosition = topDownLeft;
		slidirAnimator.enabled = true;
		slidirAnimator.SetBool ("down", true);

	}

	public void SliderAct2_On()
	{
		sliderTransform.anchoredPosition = topDownRight;
		sliderTransform.gameObject.SetActive (true);
		slidirAnimator.enabled = true;
		slidirAnimator.SetBool ("down", true);
	} 

	public void SliderAct3_On()
	{
		sliderTransform.anchoredPosition = leftRight;
		sliderTransform.gameObject.SetActive (true);
		slidirAnimator.enabled = true;
		// Clearing the previous act's bool before setting the new one keeps a single direction
		// flag active on the slider Animator.
		slidirAnimator.SetBool ("down", false);
		slidirAnimator.SetBool ("right", true);
	}

	public void SliderAct4_On()
	{
		sliderTransform.anchoredPosition = rightLeft;
		sliderTransform.gameObject.SetActive (true);
		slidirAnimator.enabled = true;
		slidirAnimator.SetBool ("left", true);
		slidirAnimator.SetBool ("right", false);
	}

	public void SliderAct5_On()
	{
		
		sliderTransform.anchoredPosition = downTop;
		sliderTransform.gameObject.SetActive (true);
		slidirAnimator.enabled = true;
		slidirAnimator.SetBool ("left", false);
		slidirAnimator.SetBool ("jump", true);
	}

	public void SlidinganimatorOn()
	{
		slidirAnimator.SetBool ("Activ", true);
	}



	public void Act3Begin()
	{
		GetComponent<Animator> ().SetBool ("3ActOn", true);
		woodRed.SetActive (true);
	}
	public void Act4Begin()
	{
		GetComponent<Animator> ().SetBool ("4ActOn", true);
	}
	public void Act5Begin()
	{
		GetComponent<Animator> ().SetBool ("5ActOn", true);
	}
	public void Act6Begin()
	{
		GetComponent<Animator> ().SetBool ("6ActOn", true);

	}

	public void Act3WoodOn()
	{
		woodRed.SetActive (true);
	}

	public void Act3WoodOff()
	{
		woodRed.SetActive (false);
	}

	/// <summary>
	/// Toggles the button first, then chooses a bool by act. In acts other than 3, 5 and 6, only
	/// the toggle happens.
	/// </summary>
	public void BackButton()
	{
		SwichButton ();

		if (actNumber == 3) {
			GetComponent<Animator> ().SetBool ("3.5Act", true);
		}
		if (actNumber == 5) {
			GetComponent<Animator> ().SetBool ("JottingOff", true);
		}
		if(actNumber==6) {
			GetComponent<Animator>().SetBool("6ActOff",true);
		}
	}

	public void SwichButton()
	{
		// Only the Button component's enabled flag flips; the GameObject stays active.
		if (backBatton.enabled) {
			backBatton.enabled =false;
		} else {
			backBatton.enabled =true;
		}
	}

	public void EnableTrigger()
	{
		// SetParent(null) keeps the trigger at its world position, so it stays put when its former
		// parent moves.
		trigger.transform.SetParent (null);
	}
}
