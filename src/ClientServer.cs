/*
 * Talks to the game backend over HTTP and feeds the replies into the menu UI. Each public method
 * builds a form or query URL, and a coroutine waits for the WWW request to finish. On an error it
 * shows errorString and, for most requests, starts the same call again. On success it hides
 * errorString and parses the JSON body with JsonUtility into one of the small serializable classes
 * below. Authorization runs on Start and whenever focus returns; its reply sets the static ids
 * that later requests send, then starts the coffee status check and the saved promo check. The
 * coffee flow chains GetCoffee, StartCompetition or GetCoffeeReward, and the isReward flag links
 * one call to the next.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;


/// <summary>
/// JsonUtility fills these fields by matching their names to the JSON keys, so a field must keep
/// its key's exact name. A key absent from the reply leaves the field at its default, null for
/// strings. A screenName of null or the text "false" is treated as no nickname yet.
/// </summary>
[System.Serializable]
public class PostAuthorization
{
    public string userId;
    public string screenName;
    public string status;

    public PostAuthorization()
    {

    }
}

/// <summary>
/// Only status is read, and only "EXISTS" is acted on; any other value counts as accepted.
/// </summary>
[System.Serializable]
public class ChangeNickname
{
    public string status;

    public ChangeNickname()
    {

    }
}

[System.Serializable]
public class ChangeToken
{
    public string status;

    public ChangeToken()
    {

    }
}
/// <summary>
/// The id is appended to the banner URL that is passed to ShareController when status is "OK".
/// </summary>
[System.Serializable]
public class BannerResponse
{
    public string status;
    public string id;

    public BannerResponse()
    {

    }
}

/// <summary>
/// status goes straight to InterfaceManager.ButtonStartGame, and promo is kept in
/// ClientServer.promoCode.
/// </summary>
[System.Serializable]
public class StartLevel
{
    public string status;
    public string promo;

    public StartLevel()
    {

    }
}

[System.Serializable]
public class GetEnergy
{
    public int energy;

    public GetEnergy()
    {

    }
}

[System.Serializable]
public class GetCoffee
{
    public int coffee;

    public GetCoffee()
    {

    }
}
/// <summary>
/// records is a flat array of pairs in the order time, name, time, name, and ResultShow reads it
/// that way. rank and total together give the percentage shown.
/// </summary>
[System.Serializable]
public class GetResultLeaderboard
{
    public int total;
    public int rank;
    public float delta;
    public string[] records;

    public GetResultLeaderboard()
    {

    }
}

/// <summary>
/// A float, so the server may report fractional versions; it is compared against the integer
/// constant ClientServer.version.
/// </summary>
[System.Serializable]
public class GetVersion
{
    public float version;

    public GetVersion()
    {

    }
}

[System.Serializable]
public class StartCompetition
{
    public string status;
    public int count;

    public StartCompetition()
    {

    }
}

/// <summary>
/// Only status is checked, against "OK"; energy is parsed but not read in the shown code.
/// </summary>
[System.Serializable]
public class EnergyUp
{
    public string status;
    public int energy;

    public EnergyUp()
    {

    }
}

/// <summary>
/// A value of zero or less means the reward is available; GetCoffeeRewardResponse then sets
/// isReward.
/// </summary>
[System.Serializable]
public class GetCoffeeReward
{
    public int seconds;

    public GetCoffeeReward()
    {

    }
}

[System.Serializable]
public class PromoCheck
{
    public string status;
    public string error;

    public PromoCheck()
    {

    }
}


/// <summary>
/// Static fields carry the player identity and promo code to other scenes, for example
/// ClientServerInGame. Instance fields hold UI references and per-session caches.
/// </summary>
public class ClientServer : MonoBehaviour
{
    /// <summary>
    /// Set when the reward check reports no waiting time. The next GetCoffee("start") then shows
    /// popUpReklama instead of querying the server and clears the flag, so it acts only once.
    /// </summary>
    private bool isReward;

    /// <summary>
    /// Compared in GetVersionResponse: a server version above 3, such as 3.5, opens the store page,
    /// while 3.0 does not.
    /// </summary>
    private const int version = 3;

    public GameObject firstScreen;
    public GameObject enterNamePop;
    PostAuthorization postAuth;
    /// <summary>
    /// Holds the same id as userIdClient once authorization succeeds. PostCoffee, CoffeeUp,
    /// GetCheckPromo and ClientServerInGame send this one.
    /// </summary>
    public static string idPlayer;
    public static string namePlayer;
    public static string promoCode;
    /// <summary>
    /// "1" means not yet authorized: StartLevel does nothing and SwichToken holds the push token
    /// while it has this value.
    /// </summary>
    public static string userIdClient;

    public Image promoImage;

    string tokenPush;
    /// <summary>
    /// Set when a push token arrives before authorization, so PostAuthorizationResponse sends the
    /// token once a real user id exists.
    /// </summary>
    bool tokenPushSwich;

    string patchSharing;

    public Text enterName;
    public Text energy;

    public GameObject errorString;

    public InterfaceManager interfaceManager;

    public Text texik;
    public Text texik2;

    public GameObject[] boardResult;

    public GameObject place;
    public GameObject placeProcent;

    public GameObject popUpReklama;

    public CompetitionStart competitionStart;

    bool buttonStartFree;
    bool buttonStartCompetition;
    private string patch = "http://www.game-backend.example";

    /// <summary>
    /// Per-board caches keyed only by the board number (50, 100, 200, or 0 for competition). They
    /// are filled on the first successful fetch and never cleared here. A later call for the same
    /// board shows the stored result, even with a different category or sort.
    /// </summary>
    GetResultLeaderboard dist50;
    GetResultLeaderboard dist100;
    GetResultLeaderboard dist200;
    GetResultLeaderboard distCompetition;
    /// <summary>
    /// userIdClient is reset to "1" before authorization starts, so calls that depend on the id
    /// wait until PostAuthorizationResponse replaces it.
    /// </summary>
    void Start()
    {
        isReward = false;
        buttonStartFree = true;
        buttonStartCompetition = true;
        userIdClient = "1";

        tokenPushSwich = false;
        PostAuthorization();
        GetVersion();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Re-authorizing on every return to focus also re-runs the coffee status check and the
        // saved promo check in the auth reply.
        if (hasFocus)
        {
            PostAuthorization();
        }
    }

    public void EnterName()
    {
        Debug.Log("123123");
    }

    public void SwichToken(string token)
    {

        // Tokens are ignored on other platforms. Before authorization the token is only stored and
        // flagged; afterwards it is sent immediately.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            tokenPush = token;
            if (userIdClient == "1")
            {
                tokenPushSwich = true;
            }
            else
            {
                ChangeTokenPush();
            }
        }
    }

    #region Auth

    public void PostAuthorization()
    {

        WWWForm postData = new WWWForm();
        // The device identifier is the only value sent, and the server answers with the user id
        // and screen name tied to it.
        postData.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
        WWW www = new WWW(patch + "/api/auth", postData);
        StartCoroutine(PostAuthorizationResponse(www));
    }

    IEnumerator PostAuthorizationResponse(WWW www)
    {
        // Yielding the WWW suspends the coroutine until the download completes, with either text
        // or an error set.
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("aut");
            // Starts a fresh request and coroutine straight away, so authorization repeats until a
            // reply arrives without an error.
            PostAuthorization();
        }
        else
        {
            if (errorString.activeSelf)
            {
                errorString.SetActive(false);
            }
            postAuth = JsonUtility.FromJson<PostAuthorization>(www.text);
            userIdClient = postAuth.userId;
            idPlayer = postAuth.userId;
            // The first-run screen appears when no nickname exists; namePlayer is still assigned
            // the raw value below, including "false".
            if (postAuth.screenName == "false" || postAuth.screenName==null)
            {
                firstScreen.SetActive(true);
            }
            namePlayer = postAuth.screenName;
            Debug.Log(postAuth.screenName);
            // Sends a push token that arrived before authorization, now that userIdClient holds
            // the real id.
            if (tokenPushSwich==true)
            {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    texik2.text = "Пытаюсь отправить";
                    ChangeTokenPush();
                }
            }
            // "status" mode only refreshes the competition button and coffee count; it never
            // starts a competition.
            GetCoffee("status");
            if (PlayerPrefs.HasKey("promotext"))
            {
                // The saved promo text is rechecked on every authorization, so its validity and
                // the promo flag follow the server's current answer.
                GetCheckPromo(PlayerPrefs.GetString("promotext"));
            }
        }
    }
    #endregion

    #region ChangeNameAndPush
    public void ChangeNickname()
    {
        // The text is escaped before the empty and "false" checks, and empty input sends nothing.
        // This needs a completed authorization, because postAuth is only set in
        // PostAuthorizationResponse.
        string name = WWW.EscapeURL(enterName.text);
        if (name != string.Empty && name !="false")
        {
            WWWForm postData = new WWWForm();
            postData.AddField("userId", postAuth.userId);
            postData.AddField("screenName", name);
            WWW www = new WWW(patch + "/api/changeName", postData);
            StartCoroutine(ChangeNicknameResponse(www));
        }
    }

    IEnumerator ChangeNicknameResponse(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            // A retry re-reads enterName.text, so it sends whatever the field holds at that
            // moment.
            ChangeNickname();
        }
        else
        {
            ChangeNickname change = JsonUtility.FromJson<ChangeNickname>(www.text);
            if (errorString.activeSelf)
            {
                errorString.SetActive(false);
            }
            // "EXISTS" keeps the popup open so the player can pick another name. Any other status
            // closes it and stores the unescaped text as namePlayer.
            if (change.status != "EXISTS")
            {
                enterNamePop.SetActive(false);
                namePlayer = enterName.text;
            }
            
        }
    }

    public void ChangeTokenPush()
    {
        WWWForm postData = new WWWForm();
        postData.AddField("userId", userIdClient);
        postData.AddField("pushToken", tokenPush);
        // The device field is added only on Android and iOS; other platforms post without it.
        if (Application.platform == RuntimePlatform.Android)
        {
            postData.AddField("device", "android");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            postData.AddField("device", "ios");
        }
        WWW www = new WWW(patch + "/api/changePushId", postData);
        StartCoroutine(ChangeTokenPushResponse(www));
    }

    /// <summary>
    /// Only failures are handled, by resending the token; a successful body is not read.
    /// </summary>
    IEnumerator ChangeTokenPushResponse(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            ChangeTokenPush();
        }
    }
    #endregion
    #region Sharing


    /// <summary>
    /// Asks the server for a banner for this user, then shares a link to it through ShareController
    /// on the same GameObject. soc is passed through unchanged.
    /// </summary>
    public void SharingSocial(string soc)
    {
        WWWForm postData = new WWWForm();
        postData.AddField("userId", userIdClient);
        postData.AddField("bannerName", "forestGamp0");
        WWW www = new WWW(patch + "/api/banner", postData);
        StartCoroutine(SharingSocialBannerResponse(www, soc));
    }

    IEnumerator SharingSocialBannerResponse(WWW www, string soc)
    {
        yield return www;
        // A failed banner request is logged and not retried.
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("shara");
        }
        else
        {
            BannerResponse bannerResponse = JsonUtility.FromJson<BannerResponse>(www.text);
            if (bannerResponse.status == "OK")
            {
                gameObject.GetComponent<ShareController>().ShareIt(soc, patch + "/api/banner?id=" + bannerResponse.id);
            }
        }
    }

    #endregion
    #region Energy
    public void GetEnergy()
    {
        // A GET request with userIdClient appended to the query string as is.
        string link = patch + "/api/info/energy?userId=" + userIdClient;
        WWW www = new WWW(link);
        StartCoroutine(GetEnergyResponse(www));
    }

    IEnumerator GetEnergyResponse(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("energy");
            GetEnergy();
        }
        else
        {
            if (errorString.activeSelf)
            {
                errorString.SetActive(false);
            }
            GetEnergy energy = JsonUtility.FromJson<GetEnergy>(www.text);
        }
    }
    #endregion
    #region Leaderboard

    public void StartLevel()
    {
        // Skipped entirely while unauthorized. buttonStartFree stays false while the request is in
        // flight and returns to true on a successful reply.
        if (userIdClient != "1")
        {
            buttonStartFree = false;
            WWWForm postData = new WWWForm();
            postData.AddField("userId", userIdClient);
            WWW www = new WWW(patch + "/api/start", postData);
            StartCoroutine(StartLevelResponse(www));
        }
    }

    IEnumerator StartLevelResponse(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("startLevel");
            // Retries re-enter StartLevel, which clears buttonStartFree again and posts a new
            // request.
            StartLevel();
        }
        else
        {
            if (errorString.activeSelf)
            {
                errorString.SetActive(false);
            }
            StartLevel start = JsonUtility.FromJson<StartLevel>(www.text);
            buttonStartFree = true;
            // The server status decides what ButtonStartGame does. The promo returned here is kept
            // for the in-game coffee submission, which sends a prefix of it.
            interfaceManager.ButtonStartGame(start.status);
            promoCode = start.promo;
        }
    }

    public void GetResultLeaderBoardMode(string category, int sort, int board)
    {
        string link;
        // With the promo flag set to 1 by a successful promo check, "Promo" is appended to the
        // category, so the promo variant of the board is requested.
        if (PlayerPrefs.HasKey("promo") && PlayerPrefs.GetInt("promo") == 1) {
            link = patch + "/api/leaderboard?category=" + category + "Promo&country=all&userId=" + userIdClient + "&sort=" + sort + "&page=1";
        }
        else
        {
            link = patch + "/api/leaderboard?category=" + category + "&country=all&userId=" + userIdClient + "&sort=" + sort + "&page=1";
        }
        WWW www = new WWW(link);
        // Fetch only when the requested board has no cached result; otherwise the cache is shown
        // at once. A board value outside 50, 100, 200 and 0 matches neither branch, so nothing is
        // displayed.
        if (board == 50 && dist50 == null || board==100 && dist100 == null || board==200 && dist200 == null || board == 0 && distCompetition==null)
        {
            StartCoroutine(GetResultLeaderBoardResponse(www, board));
        }
        else
        {
            if (board == 50)
            {
                ResultShow(ref dist50, true);
            }
            else if (board == 100)
            {
                ResultShow(ref dist100, true);
            }
            else if (board == 200)
            {
                ResultShow(ref dist200, true);
            }
            else if(board==0)
            {
                // The competition board is shown without hundredths, because residue is false.
                ResultShow(ref distCompetition, false);
            }
        }
    }

    IEnumerator GetResultLeaderBoardResponse(WWW www, int board)
    {
        yield return www;
        // A failed leaderboard fetch is not retried; the cache stays empty, so the next call for
        // that board fetches again.
        if (www.error != null)
        {
            errorString.SetActive(true);
        }
        else
        {
            GetResultLeaderboard result = JsonUtility.FromJson<GetResultLeaderboard>(www.text);
            // A reply without records is neither cached nor shown, so the next call requests it
            // again.
            if (result.records != null)
            {
                if (board == 50)
                {
                    dist50 = result;
                    ResultShow(ref dist50, true);
                }
                else if (board == 100)
                {
                    dist100 = result;
                    ResultShow(ref dist100, true);
                }
                else if (board == 200)
                {
                    dist200 = result;
                    ResultShow(ref dist200, true);
                }
                else if (board == 0)
                {
                    distCompetition = result;
                    ResultShow(ref distCompetition, false);
                }
            }
        }
    }

    /// <summary>
    /// Fills the five rows in boardResult from the flat records array, then the player's own rank
    /// row and a percentage row. Each row needs children named "Number", "Name" and "Time". The ref
    /// parameter is only read, never reassigned.
    /// </summary>
    void ResultShow(ref GetResultLeaderboard result, bool residue)
    {
        string time;
        for (int i = 0; i < 5; i++)
        {
            // records.Length / 2 is the number of complete pairs. Six entries fill rows 1 to 3 and
            // clear rows 4 and 5, and a trailing unpaired entry is ignored.
            if(i< (result.records.Length/2))
            {
            // Even indexes hold times and odd indexes hold escaped names. residue decides whether
            // hundredths are appended.
            time = GameResult.ReturnStringTime(result.records[i*2], residue);
            boardResult[i].transform.FindChild("Number").GetComponent<Text>().text = (i + 1).ToString();
            boardResult[i].transform.FindChild("Name").GetComponent<Text>().text = WWW.UnEscapeURL(result.records[1 + i * 2]);
            boardResult[i].transform.FindChild("Time").GetComponent<Text>().text = time;
            }
            else
            {
            boardResult[i].transform.FindChild("Number").GetComponent<Text>().text = string.Empty;
            boardResult[i].transform.FindChild("Name").GetComponent<Text>().text = string.Empty;
            boardResult[i].transform.FindChild("Time").GetComponent<Text>().text = string.Empty;
            }
        }

        place.transform.FindChild("Number").GetComponent<Text>().text = result.rank.ToString();
        place.transform.FindChild("Name").GetComponent<Text>().text = namePlayer;
        place.transform.FindChild("Time").GetComponent<Text>().text = string.Empty;

        // The rank is turned into a percentage of total, so rank 3 of 60 shows "5%". With total 0
        // the float division gives Infinity, or NaN when rank is also 0, and that text is shown.
        placeProcent.transform.FindChild("Number").GetComponent<Text>().text = (((float)result.rank / result.total) * 100.0f).ToString() + "%";
        placeProcent.transform.FindChild("Name").GetComponent<Text>().text = namePlayer;
        placeProcent.transform.FindChild("Time").GetComponent<Text>().text = string.Empty;
    }
    #endregion
    #region Version
    public void GetVersion()
    {

        var link = patch + "/api/info/version";
        // The device parameter is sent only on Android and iOS; other platforms query without it.
        if (Application.platform == RuntimePlatform.Android)
        {
            link = patch + "/api/info/version?device=android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            link = patch + "/api/info/version?device=ios";
        }

        WWW www = new WWW(link);
        StartCoroutine(GetVersionResponse(www));
    }

    IEnumerator GetVersionResponse(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("version");
            Debug.Log(www.error);
            // Version checks repeat until one succeeds.
            GetVersion();
        }
        else
        {
            if (errorString.activeSelf)
            {
                errorString.SetActive(false);
            }
            GetVersion version = JsonUtility.FromJson<GetVersion>(www.text);
            Debug.Log(version.version.ToString());
            // A float server value compared with the integer constant, so 3.1 counts as newer than
            // 3.
            if (version.version > ClientServer.version)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER");
            }
        }
    }
    #endregion
    #region getCoffee

    /// <summary>
    /// Expects status "start", which tries to begin a competition, or "status", which only
    /// refreshes the button and count. With "start" the competition button is marked busy first. If
    /// the reward flag is set, the ad popup is shown and the flag cleared instead of sending a
    /// request.
    /// </summary>
    public void GetCoffee(string status)
    {

        if (status == "start")
        {
            buttonStartCompetition = false;
        }

        if (status == "start" && isReward == true)
        {
            popUpReklama.SetActive(true);
            isReward = false;
        }
        else
        {
            string link = patch + "/api/info/coffee?userId=" + userIdClient;
            WWW www = new WWW(link);
            StartCoroutine(GetCoffeeResponse(www, status));
        }
    }

    IEnumerator GetCoffeeResponse(WWW www, string status)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("coffe");
            Debug.Log(www.error);
            GetCoffee(status);
        }
        else
        {
            if (errorString.activeSelf)
            {
                errorString.SetActive(false);
            }
            GetCoffee coffee = JsonUtility.FromJson<GetCoffee>(www.text);
            Debug.Log("coffee " + coffee.coffee);
            // The busy mark is cleared before branching, whichever outcome follows.
            buttonStartCompetition = true;
            // With coffee left, "status" enables the button and shows the count, and "start"
            // spends one through StartCompetition. With none, the button is disabled and the
            // reward check runs, whatever the status.
            if (coffee.coffee > 0)
            {
                if (status == "status")
                {
                    competitionStart.SetActiveButton();
                    interfaceManager.ChangeEnergy(coffee.coffee);
                }
                else if (status == "start")
                {
                    StartCompetition();
                }
            }
            else
            {
                competitionStart.SetNoActiveButton();
                GetCoffeeReward();
            }
        }
    }

    /// <summary>
    /// Asks how long the player must wait before the ad reward is offered again.
    /// </summary>
    public void GetCoffeeReward()
    {
        string link = patch + "/api/info/isLockedAd?userId=" + userIdClient;
        WWW www = new WWW(link);
        StartCoroutine(GetCoffeeRewardResponse(www));
    }

    IEnumerator GetCoffeeRewardResponse(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("GetCoffeeReward");
            Debug.Log(www.error);
            GetCoffeeReward();
        }
        else
        {
            GetCoffeeReward coffee = JsonUtility.FromJson<GetCoffeeReward>(www.text);
            // No wait left makes the reward available: the flag is set and the button re-enabled,
            // so the next GetCoffee("start") shows the ad popup. A positive wait leaves the button
            // disabled.
            if (coffee.seconds <= 0)
            {
                isReward = true;
                competitionStart.SetActiveButton();
            }
        }
    }
    #endregion
    #region StartCompetition

    /// <summary>
    /// Posts to setCoffee to start a competition run. A non-negative count in the reply starts the
    /// game in "COMPETITION" mode.
    /// </summary>
    public void StartCompetition()
    {
        WWWForm postData = new WWWForm();
        postData.AddField("userId", userIdClient);
        WWW www = new WWW(patch + "/api/setCoffee", postData);
        StartCoroutine(StartCompetitionResponse(www));
    }

    IEnumerator StartCompetitionResponse(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("Ошибка старта соревнований");
            Debug.Log(www.error);
            StartCompetition();
        }
        else
        {
            StartCompetition start = JsonUtility.FromJson<StartCompetition>(www.text);
            Debug.Log("Coffee = " + start.count);
            // A negative count leaves the game unstarted with no message.
            if (start.count >= 0)
            {
                buttonStartCompetition = true;
                interfaceManager.ButtonStartGame("COMPETITION");
            }
        }
    }


    #endregion
    #region Coffee
    /// <summary>
    /// Posts to the same setCoffee endpoint as StartCompetition but sends idPlayer, and the reply
    /// is not read.
    /// </summary>
    public void PostCoffee()
    {
        WWWForm postData = new WWWForm();
        postData.AddField("userId", idPlayer);
        WWW www = new WWW(patch + "/api/setCoffee", postData);
        StartCoroutine(PostCoffeResponse(www));
    }

    IEnumerator PostCoffeResponse(WWW www)
    {
        yield return www;
    }

    
    /// <summary>
    /// Grants coffee after the ad. On an "OK" reply the popup is closed and the status refresh
    /// re-enables the button with the new count.
    /// </summary>
    public void CoffeeUp()
    {
        WWWForm postData = new WWWForm();
        postData.AddField("userId", idPlayer);
        WWW www = new WWW(patch + "/api/coffeeUp", postData);
        StartCoroutine(CoffeeUpResponse(www));
    }

    IEnumerator CoffeeUpResponse(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("Ошибка энергии за рекламу");
            Debug.Log(www.error);
            CoffeeUp();
        }
        else
        {
            EnergyUp up = JsonUtility.FromJson<EnergyUp>(www.text);
            if (up.status == "OK")
            {
                popUpReklama.SetActive(false);
                GetCoffee("status");
            }
        }
    }
    #endregion
    #region PromoCHeck

    public void GetCheckPromo(string promo)
    {
        // The promo text is URL-escaped and idPlayer is sent, so this needs a completed
        // authorization to carry a real id.
        string link = patch + "/api/checkContest?userId=" + idPlayer + "&promo=" + WWW.EscapeURL(promo);
        WWW www = new WWW(link);
        Debug.Log("Send promo check  " + link);
        StartCoroutine(CheckPromoResponse(www, promo));
    }

    IEnumerator CheckPromoResponse(WWW www, string promo)
    {
        yield return www;
        if (www.error != null)
        {
            errorString.SetActive(true);
            Debug.Log("Ошибка проверки соревновательного промокода");
            Debug.Log(www.error);
            // On a network error the saved promo text is deleted and the banner hidden, so later
            // authorizations stop rechecking it. The retry still sends the same promo passed in.
            if(PlayerPrefs.HasKey("promotext"))
            {
                PlayerPrefs.DeleteKey("promotext");
                PlayerPrefs.Save();
                errorString.SetActive(false);
            }
            GetCheckPromo(promo);
        }
        else
        {
            Debug.Log(www.text);
            PromoCheck check = JsonUtility.FromJson<PromoCheck>(www.text);
            // "OK" sets the promo flag used by leaderboard requests and tints promoImage. Any
            // other status clears the flag and forgets the saved text.
            if(check.status=="OK")
            {
                Debug.Log("Promo OK");
                PlayerPrefs.SetInt("promo", 1);
                PlayerPrefs.Save();
                promoImage.color = new Color32(116, 255, 152, 255);
            }
            else
            {
                Debug.Log("Promo No OK");
                PlayerPrefs.SetInt("promo", 0);
                PlayerPrefs.DeleteKey("promotext");
                PlayerPrefs.Save();
            }
        }
    }
    #endregion
}
