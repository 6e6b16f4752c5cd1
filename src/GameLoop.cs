/*
 * Runs one stage of a swipe-to-run race and chains stages together. Start resets the shared static
 * state, subscribes to barrier collisions and calls StartGame, whose coroutine counts down four
 * seconds, creates a fresh GameResult and sets begin. From then on Update counts down the stage
 * time, turns W presses or downward finger drags into speedPlayer, and ends the stage on timeout
 * or on reaching currentDistance. EndDistance stops the run and shows the results panel 1.5 s
 * later. Restart moves to the next stage, while in competition mode stages follow each other
 * without stopping.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

// класс для управления игровым процессом, добимся скорости при помощи свайпа
// основа для выхода на следующии модули
public class GameLoop : MonoBehaviour {
	
	//для вывода отладочной информации
	public Text debag;
	public GameObject sharingButton;
	//скрипт для вывода результата

    public CongratulationsGame CONGRATULATIONS;
    public GameObject CongratulationsCompetition; //скрипт для вывода результата в соревновательном режиме
	
	//скрипт для интернет соединения
	public ClientServerInGame client;

    public Animator sneaker;//аниматор кроссовок

	//передача интерфейса для таймера
	public TimerLife timer; 
	public Animator timerLifeAnimator;

	//передача интерфейса для счётчика
    public GameObject startCounter;

    #region Игровые переменные
    public static int coffee;//сколько подобрал кофе
	//аудиоплеер
	public AudioSource audio,audioStudio;
	//можно ли возродиться водой
	bool waterOn = false;
	/// <summary>
	/// Y position that ends a stage. In normal mode it stays 200, because every stage restarts at y
	/// 0. In competition it grows by 200 for each stage passed.
	/// </summary>
	float currentDistance = 200;//дистанция
    Vector3 pointTouchRight, pointTouchLeft;
	#endregion
    #region Переменные и компоненты игрока
    public static bool begin;
    public static bool move;

    public GameObject _interface;
    public Camera cam;

    static public Camera cameraMain;
    static public GameObject player;

    public Animator playerAnimator;

    AudioControll audioControll;//аудио контроль
    #endregion

    #region для рассчёта свайпа
    private float temp;//темповая для переворачивания
    private float screenHeight;//высота экрана
    private float halfScreen;//пол экрана
    /// <summary>
    /// Downward swipe length in pixels for the first and second finger. It restarts at 1 on each
    /// touch down and is passed to multiplierSpeed.
    /// </summary>
    float distLeft;//левый свайп
    float distRight;//правый свайп
    int finalDist;
    float timeMove;//время которое шёл игрок
    float finalTime;//финальное время
    #endregion

    public TestSwipe testSwipe;
    GameResult gameResult;
    MultiplierSpeed multiplierSpeed;
    Coroutine deceleration;


    public bool competition;

    public GameObject continueGameButton;

    #region необходимые переменные для изменения алгоритма подсчёта эффективности свайпа на разных устройствах
    Vector2 currentTouchPosition;//текущая позиция касания

    /// <summary>
    /// Factor used in PlusSpeedPlayer: speedMoveValue normally, and decelerationSpeedValue for 2 s
    /// after a barrier hit.
    /// </summary>
    private float speedMove;//скорость игрока
    /// <summary>
    /// Drives the animator Blend parameter and the audio level every frame. Only swipes or the W
    /// key raise it.
    /// </summary>
    private float speedPlayer = 0;

    [Header("Переломные точки в длине свайпа. Выражаются в 0.x от высоты экрана")]
    public float point1;
    public float point2;
    public float point3;

    [Header("Коэффициенты на отрезках (point - p) 0-p1; p1-p2; p2-p3; p3-1 ")]
    public float multiplier1;
    public float multiplier2;
    public float multiplier3;
    public float multiplier4;
    #endregion

    EventManager eventManager;//менеджер событий

    public static float timeOfLife;//максимальное время жизни на данном этапе
    public static int stage = 0, countBottle;//номер этапа, количество бутылочек подобранных

    float distanceCameraTop;

    private float timePassed;//время прошедшее с начала забега

    [Header("Коэффициент замедления при столкновении с барьером")]
    public float decelerationCollisionCoef = 0.5f;
    [Header("Скорость при замедлении")]
    public float decelerationSpeedValue = 0.7f;
    [Header("Обычная скорость")]
    public float speedMoveValue = 1.2f;

    /// <summary>
    /// Seconds allowed per stage, indexed by stage. From stage 12 on, the last entry (12 s) is
    /// used.
    /// </summary>
    private float[] lifeOfStage = new float[] { 35, 32, 30, 28, 26, 24, 22, 20, 18, 16, 14, 12 };

    void Start()
    {
        // W key input is read only inside the Windows or macOS editor.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            platformPC = true;
        }
        else
        {
            platformPC = false;
        }

        multiplierSpeed = new MultiplierSpeed(Screen.height, multiplier1, multiplier2, multiplier3, multiplier4, point1, point2, point3);

        currentDistance = 200;
        coffee = 0;
        speedPlayer = 0; stage = 0;
        timeOfLife = 35;
        cameraMain = cam;

        waterOn = false;

        halfScreen = Screen.width / 2;
        screenHeight = Screen.height;
        // Player, Game Manager and Main Camera are found by exact object name, so renaming them in
        // the scene breaks Start.
        player = GameObject.Find("Player");
        playerAnimator = player.GetComponent<Animator>();

        eventManager = GameObject.Find("Game Manager").GetComponent<EventManager>();

        eventManager.CollisionBarrier += OnCollisionBarrier;

        audioControll = new AudioControll();
        audioControll.audioSourse = GameObject.Find("Main Camera").GetComponent<AudioSource>();
        begin = false;

        distLeft = 0;
        // The speed decay in SpeedPlayer depends on frame time, so this frame rate sets how fast
        // speed falls.
        Application.targetFrameRate = 30;
        distanceCameraTop = player.transform.position.z;

        // StartCounter runs up to its first wait inside this call and shows the time before the
        // lines below set it; for stage 0 both values are 35.
        StartGame();

        speedMove = speedMoveValue;
        if (stage < 12)
            timeOfLife = lifeOfStage[stage];
        else
            timeOfLife = lifeOfStage[11];
    }
    
    //процедура рестарта
    void OnRestart()
    { 
		Debug.Log("Restart");
    }
    bool platformPC;
    void Update ()
	{
        playerAnimator.SetFloat("Blend", speedPlayer);
        SpeedPlayer(begin);
        audioControll.ValueLevel(speedPlayer);
        if (begin == true)
        {
            // Uses unscaled time, so stage time and elapsed time keep running even if
            // Time.timeScale is changed.
            timeOfLife -= Time.unscaledDeltaTime;
			timePassed += Time.unscaledDeltaTime;
			gameResult.TimeDistance(player.transform.position.y,timePassed);
            // EndDistance clears begin, so this branch and the input below run only once per
            // stage.
            if (timeOfLife<=0)
            {
                timer.SetTime(0);
                EndDistance(false);
                return;
            }
            // Swipes and keys are ignored while the player is in a jump.
            if (!Player.jump)
            {
                #region для ПК
                if(platformPC == true)
                {
                    if (Input.GetKey(KeyCode.W) == true)
                    {
                        // Holding W adds 0.15 per frame, about 4.5 per second at 30 fps, and
                        // releasing it stops the player at once.
                        speedPlayer += 0.15f;
                    }
                    if(Input.GetKeyUp(KeyCode.W))
                    {
                        speedPlayer = 0;
                    }
                }

                // With one touch the first finger is tracked. With two touches only the second
                // finger is, so the first finger's drag is ignored while both are down.
                if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        ClickDown();
                    }
                }
                else if (Input.touchCount == 2)
                {
                    if (Input.GetTouch(1).phase == TouchPhase.Began)
                    {
                        ClickDownDuble();
                    }

                }

                if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        Click();
                    }
                }
                else if (Input.touchCount == 2)
                {
                    if (Input.GetTouch(1).phase == TouchPhase.Moved)
                    {
                        ClickDuble();

                    }
                }
                #endregion
            }
            // Competition example: passing y 200 at stage 0 moves the goal to 400, sets stage 1
            // and adds 32 - 10 = 22 s. Past stage 11, each stage adds 12 - 10 = 2 s.
            if (player.transform.position.y >= currentDistance)
            {
                if (competition == false)
                {
                    EndDistance(true);
                }
                else
                {
                    currentDistance += 200;
                    stage++;
                    if (stage > 11)
                        timeOfLife += lifeOfStage[11] - 10;
                    else
                        timeOfLife += lifeOfStage[stage] - 10;

                }
            }
        }
    }
	/// <summary>
	/// Decay is proportional to speed and applies only at 1 or above, so values under 1 are kept.
	/// While running, each frame removes speed / (4000 × deltaTime); at 30 fps the divisor is about
	/// 133, so a speed of 10 drops by about 0.075. Outside a run, each frame removes a tenth.
	/// </summary>
	public void SpeedPlayer(bool begin)
	{
		if(begin==true)
		{
            if (speedPlayer >= 1f)
            {
                speedPlayer -= speedPlayer / (40 * Time.deltaTime * 100);
            }
		}
        else
        {
		    if(speedPlayer>=1f)
			{
					speedPlayer-=(speedPlayer/10);
			}
		}
	}
    #region Методы для игрового процесса

    private void ClickDown()
    {
        pointTouchLeft = Input.GetTouch(0).position;
        distLeft = 1;
    }

    private void Click()
    {
        currentTouchPosition = Input.GetTouch(0).position;

        // Screen y grows upward, so a positive start-minus-current means the finger moved down.
        // Only downward travel adds to distLeft and speed, and the reference point moves on every
        // sample, so upward moves are simply skipped.
        if (pointTouchLeft.y - currentTouchPosition.y > 0)
        {
            distLeft += pointTouchLeft.y - currentTouchPosition.y;
            PlusSpeedPlayer(pointTouchLeft.y - currentTouchPosition.y, distLeft);
        }

        pointTouchLeft = currentTouchPosition;
    }

    private void ClickDownDuble()
    {
        pointTouchRight = Input.GetTouch(1).position;
        distRight = 1;
    }

    private void ClickDuble()
    {
        currentTouchPosition = Input.GetTouch(1).position;

        if (pointTouchRight.y - currentTouchPosition.y > 0)
        {
            distRight += pointTouchRight.y - currentTouchPosition.y;
            PlusSpeedPlayer(pointTouchRight.y - currentTouchPosition.y, distRight);
        }
        pointTouchRight = currentTouchPosition;
    }
    #endregion

    //метод добавляет скорости игроку 
    public void PlusSpeedPlayer(float delta, float distTouch)
    { 
        // Pixel travel is turned into inches by Screen.dpi. With 400 dpi, a 40 px move gives 0.1 ×
        // 1.2 × 0.5 = 0.06 before the multiplier for the current swipe length.
        speedPlayer += (delta / Screen.dpi) * speedMove * 0.5f * multiplierSpeed.ReturnMultiplier(distTouch);//почему-то работает в разы лучше с *0,5
    }

    //процедура для запуска игры
    public void StartGame()
    {
        eventManager.UseRestart();
        StartCoroutine(StartCounter());
    }

    #region игровое обновление - вызывается 1 раз за кадр

    //метод вызывается менеджером событий, после события "столкновения барьера" - замедление игрока
    public void OnCollisionBarrier()
    {
        // Passes 1 for the countBarrierCollision key, which AwardsInterface reads to rank that
        // achievement.
        SaveToMemory.PlusValueToMemory("countBarrierCollision", 1);

        // With the default coefficient of 0.5, a speed of 8 drops to 4.
        speedPlayer = speedPlayer * decelerationCollisionCoef;

        // Each collision stops the slowdown of the hit before and starts its own 2 s coroutine.
        if (deceleration != null)
            StopCoroutine(deceleration);
        deceleration = StartCoroutine(Deceleration());
    }

    /// <summary>
    /// Once per second, passes the y distance covered in that second to gameResult, so maximum
    /// speed is measured in units per second.
    /// </summary>
    public IEnumerator DetermineMaximumSpeed()
    {
		float lastDist = 0;
        while (begin)
        {
            yield return new WaitForSeconds(1f);
			gameResult.MaximumSpeed(player.transform.position.y - lastDist);
			lastDist = player.transform.position.y;
        }
    }

    /// <summary>
    /// Refreshes the timer text every 0.1 s. Like the other loops, it ends at the first check after
    /// begin is cleared.
    /// </summary>
    public IEnumerator TextTimeLifeCounter()
    {
        while (begin)
        {
            timer.SetTime(timeOfLife);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public IEnumerator TextTimerLifeColor()
    {
        while (begin)
        {
            yield return new WaitForSeconds(0.25f);
			timer.SetColor(gameResult.GetCoefficientMovement(player.transform.position.y,timeOfLife));
        }
    }

    /// <summary>
    /// Lowers speedMove for 2 s of scaled time, then restores the normal value.
    /// </summary>
    private IEnumerator Deceleration()
    {
        speedMove = decelerationSpeedValue;

        yield return new WaitForSeconds(2f);

        speedMove = speedMoveValue;
    }
    #endregion

    //процедура запуска игрового процесса
    private IEnumerator StartCounter()
    {
        startCounter.SetActive(true);

        testSwipe.Restart();
        // Puts the player back at y 0 with its starting z, which is why currentDistance can stay
        // 200 in normal mode.
        player.transform.position = new Vector3(player.transform.position.x, 0, distanceCameraTop);
        audio.Play();
        distLeft = 0;

        timer.SetTime(timeOfLife);

        int counter = 4;

        while (counter> 0)
        {
            yield return new WaitForSeconds(1);
            counter--;
        }
        // A new GameResult is created for each stage before begin is set, since Update and the
        // coroutines use it only while begin is true.
        gameResult = new GameResult();
		timePassed = 0f;
		gameResult.startTime = timePassed;
		startCounter.SetActive(false);
        audioStudio.PlayOneShot(AudioManager.start);
        begin = true;
        timeMove = Time.time;

        StartCoroutine(DetermineMaximumSpeed());
        StartCoroutine(TextTimeLifeCounter());

        StartCoroutine(TextTimerLifeColor());
    }

    //процедура для окончания текущей дистанции
    private void EndDistance(bool isVictory)
    {
        timer.SetTime(0);
        audioStudio.PlayOneShot(AudioManager.finish);
        begin = false;
        // Distance for the normal results panel, truncated to whole units.
        finalDist = (int)player.transform.position.y;
		finalTime = Time.time - timeMove;
		// Only a finished stage records a final time; TimeDistance below runs in both cases.
		if (isVictory)
			gameResult.SetFinalTime(timePassed);
		gameResult.TimeDistance(player.transform.position.y,timePassed);

        SaveToMemory.SetAfterTutor();

        CONGRATULATIONS.SwichActivButtonContinue(isVictory);

        // Called by name, so renaming CongratulationsEnable silently breaks the delayed call.
        Invoke("CongratulationsEnable", 1.5f);
    }

    //процедура для включения интерфейса с результатами забега
    void CongratulationsEnable()
    {
        if (competition == false)
        {
            // Normal mode shows the truncated stage-end distance, while competition reads the
            // player's y at the moment the panel appears.
            CONGRATULATIONS.SetResult(stage, gameResult, finalDist,competition);
            sharingButton.SetActive(true);
            CONGRATULATIONS.gameObject.SetActive(true);
        }
        else
        {
            CongratulationsCompetition.GetComponent<CongratulationsCompetition>().SetResult(stage, player.transform.position.y,gameResult);
            CongratulationsCompetition.SetActive(true);
        }

        testSwipe.SetMiddlePosition();

        // Speed and animation are zeroed only after the panel is shown.
        speedPlayer = 0;
        playerAnimator.SetFloat("Blend", speedPlayer);
    }

    public void Restart()
    {
        // Advances to the next stage: going from stage 0 to 1 sets the time to 32 s. The results
        // panel is hidden before the new countdown starts.
        stage++;
        if (stage < 12)
            timeOfLife = lifeOfStage[stage];
        else
            timeOfLife = lifeOfStage[11];

        CONGRATULATIONS.gameObject.SetActive(false);
        StartGame();
    }

    public void Menu()
    {
        // Normal mode hands over to the client call, while competition loads the Menu scene
        // directly.
        if (competition == false)
        {
            client.PostCoffeRezult();
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }
            
    }
}
