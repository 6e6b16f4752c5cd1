using UnityEngine;
using AppodealAds.Unity.Api;

// реклама главного меню: межстраничная перед забегом и видео за энергию
public class AppodealMainMenu : MonoBehaviour
{
    public string appKey;

    void Start()
    {
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
    }

    //true - обычный забег, false - соревнование
    public void ShowReklama(bool isGame)
    {
        Appodeal.show(Appodeal.INTERSTITIAL);
        if (isGame)
        {
            GetComponent<InterfaceManager>().StartSceneGame();
        }
        else
        {
            GetComponent<InterfaceManager>().StartSceneCompetition();
        }
    }

    //кнопка всплывающего окна: видео за энергию
    public void ShowRewardedVideo()
    {
        if (Appodeal.show(Appodeal.REWARDED_VIDEO))
        {
            GetComponent<InterfaceManager>().client.CoffeeUp();
        }
    }
}
