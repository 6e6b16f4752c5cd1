/*
 * Obstacle trigger that plays the hit sound, reports the collision to the shared EventManager and
 * spawns an effect. A jump avoids it unless it is high.
 */
using UnityEngine;

public class Barrier : MonoBehaviour
{
    /// <summary>
    /// One field shared by all barriers; whichever barrier starts first looks it up by name.
    /// </summary>
    static EventManager eventManager;

    public bool isHigh, isPow;

    public void Start()
    {
        if (eventManager == null)
        {
            eventManager = GameObject.Find("Game Manager").GetComponent<EventManager>();
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (!Player.jump)
        {
            CollisionBarrier(other);
        }
        else if (isHigh)
        {
            CollisionBarrier(other);
        }
    }

    void CollisionBarrier(Collider other)
    {
        AudioManager.PlaySoundBarrier();
        eventManager.UseCollisionBarrier();

        if (!isPow)
            FXManager.bamFX.GetEffect(other.bounds.center - Vector3.up / 4, 1.3f);
        else
        {
            FXManager.powFX.GetEffect(other.bounds.center - Vector3.up / 4, 1.3f);
            // A pow barrier is removed after one hit, while the others stay active.
            gameObject.SetActive(false);
        }
    }
}
