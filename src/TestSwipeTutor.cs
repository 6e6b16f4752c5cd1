/*
 * Turns drags on a UI element into lane changes and jumps for the player during the tutorial.
 * OnDrag adds up pointer movement. Once horizontal travel passes 30% of the screen width, the
 * shared static roadPos moves by 3 and is sent to the Player Animator's "Position" integer. Upward
 * travel past 15% of the screen height starts a jump. Each direction works only while its public
 * leftSwipe, rightSwipe or jumpSwipe flag is set, and a stored "invertedControl" preference swaps
 * the way each horizontal swipe moves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TestSwipeTutor : MonoBehaviour, IPointerDownHandler, IDragHandler, IDropHandler, IPointerExitHandler
{
	public GameObject gameCamera;
	public Text textCountry;

	private float counter;

	private float tapLenghtWidth;
	private float tapLenghtHeight;

	private float shareScreenWidth;
	private float shareScreenHeight;
	private float shareScreenHeightJump;

	private int roadNumber;
	
	private bool swipeLeftRight;

	public Animator playerAnim;

	public bool leftSwipe;
	public bool rightSwipe;
	public bool jumpSwipe;

	bool _invertedControl;
	
	public static RoadPosition roadPos;
	
	

    private void Start()
    {
		// When the key is absent the field keeps its default of false; any stored value above zero
		// inverts the controls.
		if (PlayerPrefs.HasKey("invertedControl")) {
			if (PlayerPrefs.GetInt("invertedControl") > 0) {
				_invertedControl = true;
			} else {
				_invertedControl = false;
			}
		}
		leftSwipe = false;
		rightSwipe = false;
		jumpSwipe = false;
		
		playerAnim = GameObject.Find("Player").GetComponent<Animator>();
		roadPos = RoadPosition.Middle;
		swipeLeftRight = true;
		counter = 0;

		shareScreenWidth = Screen.width * 0.3f; //0.3f- значение x - разрешение экрана, необходимое, чтобы тапнуть вправо или лево
		shareScreenHeight = Screen.height * 0.08f;//0.08f- значение y - разрешение экрана, необходимое, чтобы подняться на верх
		shareScreenHeightJump = Screen.height * 0.15f;
    }

	public void Restart() {
		roadPos = RoadPosition.Middle;
		playerAnim.SetInteger("Position", (int)roadPos);
	}



    public void OnPointerDown(PointerEventData eventData)
	{
		counter++;
		tapLenghtWidth = 0;
	
	}

    public void OnDrag(PointerEventData eventData)
	{
		
		
		tapLenghtWidth += eventData.delta.x;
		tapLenghtHeight += eventData.delta.y;

		if (tapLenghtWidth >= shareScreenWidth && swipeLeftRight && rightSwipe) { //если касание произведено направо
			if (!_invertedControl) {
				// Without inversion, a right swipe subtracts 3, so Middle (0) becomes -3 and Right
				// (3) becomes 0, while at -3 nothing happens. Clearing swipeLeftRight allows one
				// lane change per drag until OnDrop or OnPointerExit sets it again.
				if ((int)roadPos >= 0) {
					swipeLeftRight = false;
					roadPos -= 3;
					tapLenghtWidth = 0;
					playerAnim.SetInteger("Position", (int)roadPos);
				}
			} else {
				if ((int)roadPos <= 0) {
					swipeLeftRight = false;
					roadPos += 3;
					tapLenghtWidth = 0;
					playerAnim.SetInteger("Position", (int)roadPos);
				}
			}
		}

		if (tapLenghtWidth <= -shareScreenWidth && swipeLeftRight && leftSwipe) { //если касание произведено налево
			if (!_invertedControl) {
				if ((int)roadPos <= 0) {
					swipeLeftRight = false;
					roadPos += 3;
					tapLenghtWidth = 0;
					playerAnim.SetInteger("Position", (int)roadPos);
				}
			} else {
				if ((int)roadPos >= 0) {
					swipeLeftRight = false;
					roadPos -= 3;
					tapLenghtWidth = 0;
					playerAnim.SetInteger("Position", (int)roadPos);
				}

			}
		}

		// Player.jump blocks a second jump until other code clears it. For example, a
		// 1920-pixel-high screen needs 288 pixels of upward drag.
		if (tapLenghtHeight >= shareScreenHeightJump && jumpSwipe && !Player.jump) { //если касание произведено наверх
			playerAnim.SetBool ("Jump", true);
			tapLenghtHeight = 0;
			Player.jump = true;
		}

	}

    public void OnDrop(PointerEventData eventData)
	{
		tapLenghtWidth = 0;
		tapLenghtHeight = 0;
		swipeLeftRight = true;
	
	}

    public void OnPointerExit(PointerEventData eventData)
    {
        
       tapLenghtWidth = 0;
       tapLenghtHeight = 0;
       swipeLeftRight = true;

      
    }
}
