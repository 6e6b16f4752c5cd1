/*
 * Drives the settings screen. On Start, four on/off options are read from PlayerPrefs into their
 * toggle animators, and any missing keys are created with defaults. Each toggle button flips the
 * stored value and the animator together. The screen also sends a typed promo code to the client
 * and stores the text, opens two external pages, and returns to the main menu on Escape.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingInterface : MonoBehaviour
{
	

	public InterfaceManager interfaceManager;

	public Animator music;
	public Animator sound;
	public Animator pushNotification;
	public Animator invertedControl;
    public ClientServer client;

    public Text promo; 

    private void Start () {
		

		// Animators are only ever switched on here; a stored 0 leaves the "enabled" parameter at
		// its default.
		if (PlayerPrefs.HasKey ("music")) {
			if (PlayerPrefs.GetInt ("music") != 0) {
				music.SetBool ("enabled", true);

			}
		} else {
			PlayerPrefs.SetInt ("music", 1);
			music.SetBool ("enabled", true);
		}


		if (PlayerPrefs.HasKey ("pushNotification")) {
			if (PlayerPrefs.GetInt ("pushNotification") != 0) {
				pushNotification.SetBool ("enabled", true);

			}
		} else {
			PlayerPrefs.SetInt ("pushNotification", 1);
			pushNotification.SetBool ("enabled", true);
		}

		if (PlayerPrefs.HasKey ("invertedControl")) {
			if (PlayerPrefs.GetInt ("invertedControl") != 0) {
				invertedControl.SetBool ("enabled", true);

			}
		} else {
			// Inverted control defaults to 0, unlike the other three options, which default to 1,
			// so its animator is not touched.
			PlayerPrefs.SetInt ("invertedControl", 0);

		}

		if (PlayerPrefs.HasKey ("sound")) {
			if (PlayerPrefs.GetInt ("sound") != 0) {
				sound.SetBool ("enabled", true);

			}
		} else {
			PlayerPrefs.SetInt ("sound", 1);
			sound.SetBool ("enabled", true);
		}

		// Writes any defaults created above to storage in one call.
		PlayerPrefs.Save ();
	}

	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			interfaceManager.BackMain();
		}
	}

    public void OpenGroupVK()
    {
        Application.OpenURL("https://vk.com/example_official");
    }

    public void OpenGroupFB()
    {
        Application.OpenURL("https://www.facebook.com/ExampleOfficial/");
    }

    public void SendPromo()
    {
        // The code is sent before it is saved, and the text is kept whatever the client later
        // answers.
        client.GetCheckPromo(promo.text);
        PlayerPrefs.SetString("promotext", promo.text);
        PlayerPrefs.Save(); 
    }

    /// <summary>
    /// Accepts only the four option keys; any other string is ignored.
    /// </summary>
    public void Enabled (string name) {
		switch (name) {
		case "music":
			SwichEnabled (music, name);
			break;

		case "sound":
			SwichEnabled (sound, name);
			break;

		case "pushNotification":
			SwichEnabled (pushNotification, name);
			break;

		case "invertedControl":
			SwichEnabled (invertedControl, name);
			break;
		}
	}

	private void SwichEnabled (Animator anim, string name) {
		// A missing key reads as 0 through GetInt's default, so the first press switches the
		// option on.
		if (PlayerPrefs.GetInt (name) == 0) {
			PlayerPrefs.SetInt (name, 1);
			anim.SetBool ("enabled", true);
		} else {
			PlayerPrefs.SetInt (name, 0);
			anim.SetBool ("enabled", false);
		}
		PlayerPrefs.Save ();
	}

}
