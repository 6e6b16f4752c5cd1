/*
 * Toggles the sharing panel, hiding it if its own active flag is set and showing it otherwise.
 */
using UnityEngine;

public class SharingButtonClick : MonoBehaviour {

    public GameObject sharing;
    public void SharingOpen()
    {
		if (sharing.activeSelf) {
			sharing.SetActive (false);
		} else {
			sharing.SetActive (true);

		}
    }

}
