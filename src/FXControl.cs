/*
 * Deactivates its own GameObject whenever OffEnabled is called.
 */
using UnityEngine;

public class FXControl : MonoBehaviour {

    public void OffEnabled()
    {
        gameObject.SetActive(false);
    }
}
