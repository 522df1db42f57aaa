// Stand-ins for the services the game calls that can't be had here: the ConsoliAds ad SDK, the
// GSF_InAppController billing and the GameAnalytics SDK. They print what they are asked to do; the
// billing stand-in answers unpaid. The three namespaces below are imported by scripts and never used.
using System;

namespace UnityStandardAssets.CrossPlatformInput { }

namespace UnityStandardAssets.Cameras { }

namespace ConsoliDLL { }

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public int interstitialsShown;

    public void ShowInterstitial(int sceneIndex)
    {
        interstitialsShown++;
        Console.WriteLine("Interstitial ad shows at place " + sceneIndex);
    }
}

public class GSF_InAppController
{
    public static GSF_InAppController Instance = new GSF_InAppController();

    // No store can be reached, so no purchase is ever paid and no save changes.
    public void BuyInAppProduct(int productIndex)
    {
        Console.WriteLine("The purchase of product " + productIndex + " was not paid");
    }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression)
        {
            Console.WriteLine("Analytics: progression " + progressionStatus + " " + progression);
        }
    }
}
