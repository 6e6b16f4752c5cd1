using UnityEngine;
using UnityEngine.SceneManagement;

// игровой цикл обучения: бег как в GameLoop и шаги обучения.
// Акты: 1 - бег одним пальцем, 2 - бег вторым пальцем, 3 - смена дорожки вправо, 4 - влево,
// 5 - прыжок, 6 - финиш. Акты 3-6 начинаются остановкой у TriggerPhaseTutor; жест акта
// разрешён, пока забег стоит (в 3 и 5 актах - после кнопки продолжения и подсказки), и после
// жеста бег продолжается. Кнопка продолжения в 6 акте завершает обучение.
public class GameLoopTutor : MonoBehaviour
{
    public static bool begin;
    public float speedPlayer;

    public TutorControl tutorControl;
    public TestSwipeTutor testSwipe;

    [Header("Переломные точки в длине свайпа. Выражаются в 0.x от высоты экрана")]
    public float point1;
    public float point2;
    public float point3;

    [Header("Коэффициенты на отрезках (point - p) 0-p1; p1-p2; p2-p3; p3-1 ")]
    public float multiplier1;
    public float multiplier2;
    public float multiplier3;
    public float multiplier4;

    [Header("Обычная скорость")]
    public float speedMoveValue = 1.2f;

    MultiplierSpeed multiplierSpeed;
    Animator playerAnimator;
    Animator tutorAnimator;
    Vector2 pointTouch;
    float distTouch;
    int fingers;//сколькими пальцами добавлена скорость
    RoadPosition laneAtAct;

    void Start()
    {
        multiplierSpeed = new MultiplierSpeed(Screen.height, multiplier1, multiplier2, multiplier3, multiplier4, point1, point2, point3);
        playerAnimator = GameObject.Find("Player").GetComponent<Animator>();
        tutorAnimator = tutorControl.GetComponent<Animator>();
        speedPlayer = 0;
        fingers = 0;
        SetAct(1);
    }

    void Update()
    {
        playerAnimator.SetFloat("Blend", speedPlayer);
        // то же замедление, что в GameLoop.SpeedPlayer
        if (speedPlayer >= 1f)
        {
            speedPlayer -= begin ? speedPlayer / (40 * Time.deltaTime * 100) : speedPlayer / 10;
        }
        if (begin && !Player.jump)
        {
            Swipe();
        }

        int act = TutorControl.actNumber;
        testSwipe.rightSwipe = act == 3 && !begin && tutorAnimator.GetBool("3.5Act");
        testSwipe.leftSwipe = act == 4 && !begin;
        testSwipe.jumpSwipe = act == 5 && !begin && tutorAnimator.GetBool("JottingOff");

        if (act == 1 && fingers == 1 || act == 2 && fingers == 2)
        {
            SetAct(act + 1);
        }
        else if (!begin && (act == 3 || act == 4) && TestSwipeTutor.roadPos != laneAtAct)
        {
            SetAct(act + 1);
        }
        else if (!begin && act == 5 && Player.jump)
        {
            SetAct(6);
        }
        else if (act == 6 && tutorAnimator.GetBool("6ActOff"))
        {
            SceneManager.LoadScene("Menu");
        }
    }

    //переход к акту: он сохраняется, и бег продолжается
    void SetAct(int act)
    {
        TutorControl.actNumber = act;
        PlayerPrefs.SetInt("NewTutor", act);
        PlayerPrefs.Save();
        tutorAnimator.SetInteger("Act", act);
        laneAtAct = TestSwipeTutor.roadPos;
        begin = true;
    }

    //свайп вниз добавляет скорость; при двух касаниях считается второе
    void Swipe()
    {
        int finger = Input.touchCount - 1;
        if (finger < 0 || finger > 1)
        {
            return;
        }
        Touch touch = Input.GetTouch(finger);
        if (touch.phase == TouchPhase.Began)
        {
            pointTouch = touch.position;
            distTouch = 1;
        }
        else if (touch.phase == TouchPhase.Moved)
        {
            float delta = pointTouch.y - touch.position.y;
            if (delta > 0)
            {
                distTouch += delta;
                speedPlayer += (delta / Screen.dpi) * speedMoveValue * 0.5f * multiplierSpeed.ReturnMultiplier(distTouch);
                fingers = finger + 1;
            }
            pointTouch = touch.position;
        }
    }
}
