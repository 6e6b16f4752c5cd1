/*
 * Runs the main menu: it switches which menu panel is visible, keeps the on-screen energy counter
 * in step with a private energy field, and starts game scenes behind a loading bar. Start sends a
 * player whose saved tutorial progress is missing or below 6 to the tutorial scene. A competition
 * start goes straight to StartSceneGame when the saved promo flag is 1, and otherwise asks the
 * client with "start". ButtonStartGame then turns the reply status into an ad request on the same
 * object. StartSceneGame spends one energy and loads Level1 through LaunchAsyncLevel, while
 * StartSceneCompetition loads LevelCompetition and leaves energy unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class InterfaceManager : MonoBehaviour {

    public GameObject newMain;
    public GameObject newRules;
    public GameObject newStatistics;
    public GameObject newSettings;
    public GameObject newLeaderboard;
    public GameObject newAwards;
    public GameObject newPopup;
    public GameObject newRegulation;
    public Text counterSterter;
    public PanelDown downPanel;
    public LoadLevelBar loadLevelBar;
    private int energy;
    public GameObject enterName;
    public GameObject firstScreen;
    public ClientServer client;
    public Text startText;

    private void Start() {
        // LoadScene takes effect on the next frame, so the rest of Start still runs in this scene
        // after the tutorial is requested.
        if (!PlayerPrefs.HasKey("NewTutor") || PlayerPrefs.GetInt("NewTutor") < 6) {
            SceneManager.LoadScene("NewTutor");
        }
        // Unless ChangeEnergy ran before Start, nothing in this class has set energy yet, so the
        // counter shows 0.
        counterSterter.text = energy.ToString();
        System.GC.Collect();        
    }

    /// <summary>
    /// Replaces the count outright. PlusEnergy, StartSceneGame and ShowClose instead add 1,
    /// subtract 1 or reset it to 1.
    /// </summary>
    public void ChangeEnergy (int getEnergy) {
        energy = getEnergy;
        counterSterter.text = energy.ToString();
    }

    public void ButtonStartGame(string status)
    {
        // Statuses are compared exactly. "NO ENERGY" and any unknown string do nothing, "OK" asks
        // for the ad with true, and "COMPETITION" asks with false.
        if (status == "NO ENERGY")
        {
            return;
        }
        else if (status == "OK")
        {
            gameObject.GetComponent<AppodealMainMenu>().ShowReklama(true);
        }
        else if (status == "COMPETITION")
        {
            gameObject.GetComponent<AppodealMainMenu>().ShowReklama(false);
        }
    }
	/// <summary>
	/// When the promo flag is 1 the server is not asked, and one energy is spent at once through
	/// StartSceneGame.
	/// </summary>
	public void ButtonStartCompetition(){

        if (PlayerPrefs.HasKey("promo") && PlayerPrefs.GetInt("promo") == 1)
        {
            StartSceneGame();
        }
        else
        {
            client.GetCoffee("start");
        }

	}

	public void PlusEnergy(){
		energy++;
		counterSterter.text = energy.ToString();
	}

	public void StartSceneGame(){
		// The counter is redrawn before the load begins, so the lower value is visible while the
		// loading bar runs.
		energy--;
		counterSterter.text = energy.ToString();
		StartCoroutine (LaunchAsyncLevel ("Level1"));
	}

	public void StartSceneCompetition(){
		StartCoroutine (LaunchAsyncLevel ("LevelCompetition"));
	}

    /// <summary>
    /// Polls the async load once per frame. The loop ends as soon as isDone is true, so the last
    /// value handed to the bar can be below 1.
    /// </summary>
    IEnumerator LaunchAsyncLevel(string name)
    {
        newMain.SetActive(false);
        loadLevelBar.gameObject.SetActive(true);

        AsyncOperation async = SceneManager.LoadSceneAsync(name);
        while (!async.isDone)
        {
            loadLevelBar.ChangeProgress(async.progress);

            // Yielding a value that is not a wait instruction resumes the coroutine on the next
            // frame.
            yield return true;
        }
    }

    /// <summary>
    /// Closing the popup sets energy to exactly 1, whatever it was before.
    /// </summary>
    public void ShowClose() {
        newPopup.SetActive(false);
		energy = 1;
        counterSterter.text = energy.ToString();
    }

    /// <summary>
    /// Hides the lower tab bar along with the four content panels. The rules and regulation panels
    /// are not touched here; they have their own close methods.
    /// </summary>
    public void BackMain()
    {
        newLeaderboard.SetActive(false);
        newSettings.SetActive(false);
        newStatistics.SetActive(false);
        newAwards.SetActive(false);
        newMain.SetActive(true);
        downPanel.gameObject.SetActive(false);

    }

    /// <summary>
    /// Unlike the other Open methods, this one also shows the lower tab bar and marks its
    /// leaderboard tab. It then has the leaderboard select its default mode, which sends a request.
    /// </summary>
    public void OpenLeaderBoard()
    {
        newMain.SetActive(false);
        newSettings.SetActive(false);
        newStatistics.SetActive(false);
        newAwards.SetActive(false);
        newLeaderboard.SetActive(true);
        downPanel.gameObject.SetActive(true);

        downPanel.OpenLeaderBoard();
            newLeaderboard.GetComponent<LeaderboardInterface>().OpenLeaderboard();

    }

    /// <summary>
    /// Leaves the lower tab bar in whatever state it was in.
    /// </summary>
    public void OpenStatistics()
    {
        newLeaderboard.SetActive(false);
        newSettings.SetActive(false);
        newAwards.SetActive(false);
        newMain.SetActive(false);
        newStatistics.SetActive(true);

    }

    public void OpenSettings()
    {
        newLeaderboard.SetActive(false);
        newAwards.SetActive(false);
        newStatistics.SetActive(false);

        newMain.SetActive(false);
        newSettings.SetActive(true);

    }

    public void OpenAwards()
    {
        newSettings.SetActive(false);
        newLeaderboard.SetActive(false);
        newStatistics.SetActive(false);
        newMain.SetActive(false);
        newAwards.SetActive(true);
        // Award progress is refreshed on every open, after the panel is active.
        newAwards.GetComponent<AwardsInterface>().SetAchieveProgress();
    }

    public void OpenRules() {
        newMain.SetActive(false);
        newRules.SetActive(true);
    }

	public void CloseRules() {
		newRules.SetActive(false);
		newMain.SetActive(true);
	}

    public void OpenRegulation()
    {
        newRegulation.SetActive(true);
        newMain.SetActive(false);
    }

    public void CloseRegulation()
    {
        newRegulation.SetActive(false);
        newMain.SetActive(true);
    }

    /// <summary>
    /// Opens an external page and reports a named analytics event; the menu itself does not change.
    /// </summary>
    public void OpenRegulationSite()
    {
        Application.OpenURL("http://promo-site.example/promo1");
        AppMetrica.Instance.ReportEvent("OpenSiteRunBattle");
    }

    public void Bay()
    {
		Application.OpenURL("http://sponsor-shop.example/en/footwear/running/product");
        AppMetrica.Instance.ReportEvent("OpenSiteCyvilor");
    }

    /// <summary>
    /// Swaps the first screen for the name-entry popup.
    /// </summary>
    public void OpenPopEnterName()
    {
        enterName.SetActive(true);
        firstScreen.SetActive(false);
    }
    
    /// <summary>
    /// Loads the tutorial directly, without the saved-progress check that Start makes.
    /// </summary>
    public void OpenTutor()
    {
        Application.LoadLevel("NewTutor");
    }

    public void EndGame(string finalDist) {
    }
}
