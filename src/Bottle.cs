/*
 * On any trigger contact, adds a coffee, shows the energy marker, hides itself and plays the
 * energy sound.
 */
using UnityEngine;

public class Bottle : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        GameLoop.coffee++;
        GameManager.plusEnergyStatic.SetActive(true);
        gameObject.SetActive(false);
        AudioManager.PlaySoundEnergy();
    }
}
