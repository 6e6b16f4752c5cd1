/*
 * Builds and streams the running track from random prefabs. Scenery pieces are placed every 15
 * units and barrier blocks every 40 units; all are created inactive, and only those near the
 * player are enabled. Normal mode makes 14 scenery and 5 barrier pieces and shows the finish line,
 * while competition mode makes 35 times as many and hides it. Awake sizes the arrays and starts
 * the scenery build. Start subscribes to Restart, then starts the barrier build and a polling
 * coroutine that toggles pieces as the player's height crosses block boundaries. In normal mode,
 * one reused bottle may be placed on a barrier by the chance table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ManagerEnvironment : MonoBehaviour {

	public bool competition;
	public GameObject bottle;
	public GameObject finishLine;

	private GameObject _bottle;

	/// <summary>
	/// Slot i holds the block at y = 40*i + 20 for barriers and y = 15*i for scenery, so the index
	/// order is the order along the track.
	/// </summary>
	private GameObject[] _barriers;
	private GameObject[] _environments;
	private int _numberBarrier = 5;
	private int _numberEnvironment = 14;
	private float _sizeBarrier = 40;
	private float _sizeEnvironment = 15;

    /// <summary>
    /// Competition multiplier: 5*35 = 175 barriers and 14*35 = 490 scenery pieces.
    /// </summary>
    private int sizeLevel = 35;

	/// <summary>
	/// Index of the block the player has reached. The enable coroutines move it forward one step at
	/// a time, and StartLevel resets it to 0.
	/// </summary>
	public int _currentPositionBarrier;
	public int _currentPositionEnvironment;
    byte _randomValue;

    /// <summary>
    /// Bottle chance in percent, indexed by [bottles already taken 0..2, stage 0..11]; past them the
    /// last row and column are used.
    /// </summary>
    private byte[,] chanceOfBottle = new byte[3, 12] {
        {0,  5,  7, 9,  15, 20, 25, 30, 50, 80, 90, 100},
        {0,  0,  2, 5,  8,  12, 15, 20, 25, 30, 35, 40 },
        {0,  0,  0, 2,  5,  8,  12, 14, 16, 18, 20, 22 }
    };

    float _division;
	float _positionPlayer;
	EventManager _eventManager;

	/// <summary>
	/// The arrays are sized here, before Start, so the build coroutines and Restart index into
	/// fixed lengths. The single bottle is created once and stays hidden until CastBottle places
	/// it.
	/// </summary>
	void Awake()
	{
		// Needs a scene object named exactly "Game Manager" that carries an EventManager.
		_eventManager = GameObject.Find ("Game Manager").GetComponent<EventManager> ();
		if (!competition) {
			_barriers = new GameObject[_numberBarrier];
			_environments = new GameObject[_numberEnvironment];
			StartCoroutine (InstantiateEnvironment ());
		} else {
			_barriers = new GameObject[_numberBarrier * sizeLevel];
			_environments = new GameObject[_numberEnvironment * sizeLevel];
			StartCoroutine (InstantiateEnvironmentCompetition ());

		}

		_bottle = Instantiate (bottle);
		_bottle.SetActive (false);
	}

	void Start ()
	{
		// Restart destroys and recreates the barriers; the scenery is kept and switched back to its
		// first two pieces.
		_eventManager.Restart += Restart;
		StartLevel ();
		// The finish line is shown only outside competition mode.
		if (!competition) {
			finishLine.SetActive (true);
			StartCoroutine (EnableEnvironment ());
		} else {
			finishLine.SetActive (false);
		
			StartCoroutine (EnableEnvironmentCompetition ());

		}
	}

	public void Restart()
    {

        for (int i = 0; i < _barriers.Length; i++)
        {
            Destroy(_barriers[i]);
        }

        for (int i = 0; i < _environments.Length; i++)
        {
            // Keeps the first two pieces, at y 0 and 15, active and hides the rest, matching the
            // state just after the first build.
            _environments[i].SetActive(i < 2);
        }

        StartLevel();
	}

	/// <summary>
	/// Resets both block indices to 0 and starts the barrier build for the current mode. Both Start
	/// and Restart use it.
	/// </summary>
	void StartLevel ()
	{
		_currentPositionBarrier = 0;
		_currentPositionEnvironment = 0;

		if (!competition) {
			StartCoroutine (InstantiateBarrier ());
		} else {
			StartCoroutine (InstantiateBarrierCompetition ());

		}
	}

    /// <summary>
    /// Acts only while GameLoop.coffee is under 3. The bottle goes to the spawn point of a random
    /// barrier from index 1 upward, never index 0. With 5 barriers that means index 1 to 4, at y 60
    /// to 180.
    /// </summary>
    void CastBottle(byte chance)
    {

        if (GameLoop.coffee < 3)
        {
            // Range(0,100) gives 0..99, and the test is <, so a chance of 100 always places a
            // bottle and 0 never does.
            _randomValue = (byte)UnityEngine.Random.Range(0, 100);

            if (_randomValue < chance)
            {
                _bottle.transform.position = _barriers[UnityEngine.Random.Range(1, _barriers.Length)].GetComponent<BarrierBlock>().spawnPosition.position;
                _bottle.SetActive(true);
            }
        }
    }

	/// <summary>
	/// Creates one scenery piece per frame from Scene_1 to Scene_12, since the integer Range max is
	/// exclusive. All pieces start hidden, and the first two are shown only after every piece
	/// exists.
	/// </summary>
	IEnumerator InstantiateEnvironment()
	{
		for (int i = 0; i < _numberEnvironment; i++)
		{
			GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Beach/Environment/Scene_" + UnityEngine.Random.Range(1, 13)));
			obj.transform.position = new Vector3(0, _sizeEnvironment * i , 0);

			_environments[i] = obj;

			_environments[i].SetActive(false);

			yield return null;
		}

		for (int i = 0; i < 2; i++)
		{
			_environments[i].SetActive(true);

		}
	}

	/// <summary>
	/// Creates one barrier per frame from Beach1-1 to Beach1-19. In normal mode they sit at y 20,
	/// 60, 100, 140 and 180. The bottle chance is drawn once, after the first two barriers are
	/// shown.
	/// </summary>
	IEnumerator InstantiateBarrier()
	{
		for (int i = 0; i < _numberBarrier; i++)
		{
			GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Beach/Beach/Beach1-" + UnityEngine.Random.Range(1, 20)));
			obj.transform.position = new Vector3(0, (_sizeBarrier * i + 20), 0);

			_barriers[i] = obj;

			_barriers[i].SetActive(false);

			yield return null;
		}

		for (int i = 0; i < 2; i++)
		{
			_barriers[i].SetActive(true);

		}

        // Both indices are capped so the 3x12 table is not overrun. Coffee 1 at stage 4 gives 8
        // percent; coffee 5 at stage 20 uses row 2, column 11, which is 22 percent.
        CastBottle(chanceOfBottle[Mathf.Min(GameLoop.coffee, 2), Mathf.Min(GameLoop.stage, 11)]);

    }






	/// <summary>
	/// Competition build of 490 scenery pieces, one per frame, so the whole track takes that many
	/// frames to exist.
	/// </summary>
	IEnumerator InstantiateEnvironmentCompetition()
	{
		for (int i = 0; i < _numberEnvironment * sizeLevel; i++)
		{
			GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Beach/Environment/Scene_" + UnityEngine.Random.Range(1, 13)));
			obj.transform.position = new Vector3(0, _sizeEnvironment * i , 0);

			_environments[i] = obj;

			_environments[i].SetActive(false);

			yield return null;
		}

		for (int i = 0; i < 2; i++)
		{
			_environments[i].SetActive(true);

		}
	}

	/// <summary>
	/// Competition build of 175 barriers, one per frame. CastBottle is not called here, so no
	/// bottle appears in competition mode.
	/// </summary>
	IEnumerator InstantiateBarrierCompetition()
	{
		for (int i = 0; i < _numberBarrier * sizeLevel; i++)
		{
			GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Beach/Beach/Beach1-" + UnityEngine.Random.Range(1, 20)));
			obj.transform.position = new Vector3(0, (_sizeBarrier * i + 20), 0);

			_barriers[i] = obj;

			_barriers[i].SetActive(false);

			yield return null;
		}

		for (int i = 0; i < 2; i++)
		{
			_barriers[i].SetActive(true);

		}

	}

	/// <summary>
	/// Every 0.2 s, compares the player's block number, floor(y / size), with the current index.
	/// When the block number is larger, the index advances by one, the piece two behind is hidden
	/// and the piece one ahead is shown, so three consecutive pieces stay active. For example, y =
	/// 85 gives barrier block 2 and scenery block 5. The loop runs while the player is below y 199
	/// or time of life remains.
	/// </summary>
	IEnumerator EnableEnvironment()
	{
		while (GameLoop.player.transform.position.y < 199 || GameLoop.timeOfLife > 0)
		{
			yield return new WaitForSeconds(0.2f);

			_positionPlayer = GameLoop.player.transform.position.y;

			_division = Mathf.Floor(_positionPlayer / _sizeBarrier);
			// Advances at most one block per tick, so a large jump in height is caught up over
			// several ticks.
			if (_division > _currentPositionBarrier)
			{
				++_currentPositionBarrier;

				if (_currentPositionBarrier - 2 >= 0)
				{
					_barriers[_currentPositionBarrier - 2].SetActive(false);
				}
				// Stops the look-ahead from going past the last of the 5 barriers at the end of
				// the track.
				if (_currentPositionBarrier + 1 < _numberBarrier)
				{
					_barriers[_currentPositionBarrier + 1].SetActive(true);
				}
			}

			_division = Mathf.Floor(_positionPlayer / _sizeEnvironment);

			if (_division > _currentPositionEnvironment)
			{
				++_currentPositionEnvironment;

				if (_currentPositionEnvironment - 2 >= 0)
				{
					_environments[_currentPositionEnvironment - 2].SetActive(false);
				}
				if (_currentPositionEnvironment + 1 < _numberEnvironment)
				{
					_environments[_currentPositionEnvironment + 1].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Waits 2 s before polling, then runs only while time of life is positive. The look-ahead
	/// bounds come from the larger competition arrays.
	/// </summary>
	IEnumerator EnableEnvironmentCompetition()
	{
		yield return new WaitForSeconds(2);
		while (GameLoop.timeOfLife > 0)
		{
			yield return new WaitForSeconds(0.2f);

			_positionPlayer = GameLoop.player.transform.position.y;

			_division = Mathf.Floor(_positionPlayer / _sizeBarrier);
			if (_division > _currentPositionBarrier)
			{
				++_currentPositionBarrier;

				if (_currentPositionBarrier - 2 >= 0)
				{
					_barriers[_currentPositionBarrier - 2].SetActive(false);
				}
				if (_currentPositionBarrier + 1 < _numberBarrier * sizeLevel)
				{
					_barriers[_currentPositionBarrier + 1].SetActive(true);
				}
			}

			_division = Mathf.Floor(_positionPlayer / _sizeEnvironment);

			if (_division > _currentPositionEnvironment)
			{
				++_currentPositionEnvironment;

				if (_currentPositionEnvironment - 2 >= 0)
				{
					_environments[_currentPositionEnvironment - 2].SetActive(false);
				}
				if (_currentPositionEnvironment + 1 < _numberEnvironment * sizeLevel)
				{
					_environments[_currentPositionEnvironment + 1].SetActive(true);
				}
			}
		}
	}

	IEnumerator EnableBarrierCOmpetition(){
		yield return new WaitForSeconds (2f);

	}
}
