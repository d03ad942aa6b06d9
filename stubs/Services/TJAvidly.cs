// Stand-in for the TJAvidly ads plug-in: a reward ad is always ready and watched to the end, unless a test sets
// another answer; banners and interstitials are printed.
using UnityEngine;

public static class TJAvidly
{
    // Set only by a test's own call: a skipped or missing reward ad.
    public static CallBackManager.ADResult RewardAnswer = CallBackManager.ADResult.发放奖励;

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
        cbi.Run(RewardAnswer);
    }
}
