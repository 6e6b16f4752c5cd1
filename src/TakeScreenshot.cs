using UnityEngine;

public class TakeScreenshot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Logs where screenshots will be saved.
		Debug.Log (Application.dataPath);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Pressing G overwrites the same file each time.
		if (Input.GetKeyDown (KeyCode.G))
			Application.CaptureScreenshot (Application.dataPath + "/Screenshot.png"); 
	}
}
