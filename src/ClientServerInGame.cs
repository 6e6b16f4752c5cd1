/*
 * Sends end-of-run data from the game scene, using the ids stored as statics by ClientServer.
 * Leaderboard results are posted with a verify field: the Base64 MD5 of the sent values joined in
 * a fixed order. Those WWW requests are started and their replies never read. The coffee result
 * submits a prefix of the promo code and returns to the "Menu" scene, retrying every second on
 * failure.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClientServerInGame : MonoBehaviour
{

    private string patch = "http://www.game-backend.example";

    public GameObject error;
    public GameObject send;

    void Start()
    {
    }

    /// <summary>
    /// Fire and forget: the WWW starts on construction, and nothing waits on it or reads its reply.
    /// </summary>
    public void PostResult(string result, string category)
    {

        WWWForm postData = new WWWForm();
        postData.AddField("category", category);
        postData.AddField("country", "all");
        postData.AddField("userId", ClientServer.idPlayer);
        postData.AddField("result", result);

        // The hashed string is the id twice, then category, "all" and result, with no separators.
        // Id "7", category "c" and result "12.5" hash "77call12.5". It must use the same values
        // posted in the fields above.
        string verify = Md5Sum(ClientServer.idPlayer + ClientServer.idPlayer + category + "all" + result);
        string url = patch + "/api/leaderboard";
        postData.AddField("verify", verify);
        WWW www = new WWW(url, postData);
    }

    public void PostResultCompetition(string result)
    {
        
        WWWForm postData = new WWWForm();
        postData.AddField("category", "competitionTest");
        postData.AddField("country", "all");
        postData.AddField("userId", ClientServer.idPlayer);
        postData.AddField("result", result);

        // Same layout as PostResult with the category fixed to "competitionTest" and the country
        // "all" written into one literal.
        string verify = Md5Sum(ClientServer.idPlayer + ClientServer.idPlayer +"competitionTestall"+ result);
        string url = patch + "/api/leaderboard";
        postData.AddField("verify", verify);
        WWW www = new WWW(url, postData);
    }

    /// <summary>
    /// Hashes the UTF-8 bytes with MD5 and returns the 16-byte digest as a 24-character Base64
    /// string.
    /// </summary>
    string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        return System.Convert.ToBase64String(hashBytes);
    }
    public void SharingSocial(string soc)
    {
        WWWForm postData = new WWWForm();
        postData.AddField("userId", ClientServer.userIdClient);
        postData.AddField("bannerName", "forestGamp0");
        WWW www = new WWW(patch + "/api/banner", postData);
        StartCoroutine(SharingSocialBannerResponse(www, soc));
    }

    /// <summary>
    /// Same banner flow as ClientServer.SharingSocial, except that errors are only logged and no
    /// error object is shown.
    /// </summary>
    IEnumerator SharingSocialBannerResponse(WWW www, string soc)
    {
        yield return www;
        if (www.error != null)
        {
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

    public void PostCoffeRezult()
    {
        // Needs at least one coffee spent in the run and a promo code from StartLevel; otherwise
        // the menu loads at once.
        if (GameLoop.coffee > 0 && ClientServer.promoCode != null)
        {
            send.SetActive(true);
            WWWForm postData = new WWWForm();
            postData.AddField("userId", ClientServer.idPlayer);
            // The prefix length grows by 8 characters per coffee: coffee 2 sends the first 24
            // characters. A promo code shorter than that makes Substring throw
            // ArgumentOutOfRangeException.
            string str = ClientServer.promoCode.Substring(0,(1+GameLoop.coffee)*8);
            Debug.Log("Promo " + ClientServer.promoCode);
            Debug.Log("отправка промо " + ClientServer.promoCode.Substring(0,(1+GameLoop.coffee)*8));
            postData.AddField("promo", str);
            WWW www = new WWW(patch + "/api/setCoffee", postData);
            StartCoroutine(PostCoffeRezultResponse(www));
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }
    }

    IEnumerator PostCoffeRezultResponse(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            send.SetActive(false);
            error.SetActive(true);
            // After a one-second pause PostCoffeRezult runs again. It re-reads GameLoop.coffee and
            // promoCode and shows the send indicator again.
            yield return new WaitForSeconds(1f);
            PostCoffeRezult();
        }
        else
        {
            error.SetActive(false);
            SceneManager.LoadScene("Menu");
        }
    }
}
