/*
 * Lets components subscribe to restart and barrier-collision notifications. UseRestart and
 * UseCollisionBarrier raise them, and the events are invoked without a null check, so each needs
 * at least one subscriber.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {





    // Use this for initialization
    void Start () {
		
	}
    public delegate void RestartLevel();
    public event RestartLevel Restart;
    public delegate void Collision();
    public event Collision CollisionBarrier;

    public void UseRestart()
    {
        Restart();
    }
    public void UseCollisionBarrier()
    {
        CollisionBarrier();
    }
}
