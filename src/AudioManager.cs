/*
 * Start copies the inspector-assigned clips and audio source into static fields, so other scripts
 * can play the collision and energy sounds through static methods without holding a reference.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioClip footstepBeach, start, finish, collision, energy;
    public AudioClip _footstep, _start, _finish, _collision, _energy;
    public static AudioSource audioStudio;
    public AudioSource _audioStudio;
    
    void Start()
    {
        footstepBeach = _footstep;
        start = _start;
        finish = _finish;
        collision = _collision;
        energy = _energy;
        audioStudio = _audioStudio;
    }

    /// <summary>
    /// Start must have run first, because audioStudio is null until then.
    /// </summary>
    public static void PlaySoundBarrier()
    {
        audioStudio.PlayOneShot(collision);
    }

    public static void PlaySoundEnergy()
    {
        audioStudio.PlayOneShot(energy);
    }
}
