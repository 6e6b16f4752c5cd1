/*
 * Supplies the ads client, always the Android implementation, with no platform check.
 */
using AppodealAds.Unity.Common;
using AppodealAds.Unity.Android;

namespace AppodealAds.Unity {
    class AppodealAdsClientFactory
    {
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AndroidAppodealClient();
        }
    }
}
