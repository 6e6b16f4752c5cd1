// Stand-in for the Appodeal ads plug-in (an ad service, not rebuilt here): the calls the game
// makes go through the platform client, and showing an ad prints "[ad]" with its kind and
// returns at once.
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void initialize(string appKey, int adTypes);
        bool show(int adTypes);
    }
}

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        public void initialize(string appKey, int adTypes) { }

        public bool show(int adTypes)
        {
            Driver.Print("[ad] " + (adTypes == Api.Appodeal.INTERSTITIAL ? "interstitial" : "rewarded video"));
            return true;
        }
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int REWARDED_VIDEO = 128;

        public static void initialize(string appKey, int adTypes) { AppodealAdsClientFactory.GetAppodealAdsClient().initialize(appKey, adTypes); }
        public static bool show(int adTypes) { return AppodealAdsClientFactory.GetAppodealAdsClient().show(adTypes); }
    }
}
