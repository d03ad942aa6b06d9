// Stand-in for the TJAvidly ads plug-in: a reward ad is always ready and watched to the end; banners and interstitials are printed.
using UnityEngine;

public static class TJAvidly
{
    public static void ShowBanner(bool show, string place, bool extra)
    {
        Debug.Log("[TJAvidly] ShowBanner show=" + show + " place=" + place);
    }

    public static void ShowInterstitial(CallBackInfo cbi, string place)
    {
        Debug.Log("[TJAvidly] ShowInterstitial place=" + place);
    }

    public static void ShowIncentivized(CallBackInfo cbi, string place)
    {
        Debug.Log("[TJAvidly] ShowIncentivized place=" + place);
        cbi.Run(CallBackManager.ADResult.发放奖励);
    }
}
