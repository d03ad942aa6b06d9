/*
 * Drives an Android Java ad class for banner, interstitial and splash ads. Each Show call
 * registers the caller's CallBackInfo with CallBackManager.Set and passes the returned key to
 * Java. The Java side answers through TJOPPOMobAd_OnADCallBack with a "key|adType|event" string,
 * and the handler looks up the callback by key to run an ADResult. Start creates the class handle
 * with no platform check, so the static calls need Start to have run first.
 */
using UnityEngine;

public class TJOPPOMobAd : MonoBehaviour
{
    private static AndroidJavaClass AJC = null;

    void Start()
    {
        AJC = new AndroidJavaClass("com.tj.sdk.TJOPPOMobAd");
        AJC.CallStatic("Init");
    }

    /// <summary>
    /// 显示BannerAD
    /// </summary>
    public static void ShowBanner(bool show)
    {
        AJC.CallStatic("ShowBanner", show);
    }

    /// <summary>
    /// 显示InterstitialAD
    /// </summary>
    public static void ShowInterstitial(CallBackInfo cbi)
    {
        AJC.CallStatic("ShowInterstitial", CallBackManager.Set(cbi));
    }

    /// <summary>
    /// 显示SplashAD
    /// </summary>
    public static void ShowSplash(CallBackInfo cbi)
    {
        AJC.CallStatic("ShowSplash", CallBackManager.Set(cbi));
    }

    public void TJOPPOMobAd_OnADCallBack(string param)
    {
        Debug.Log("TJOPPOMobAd_OnADCallBack = " + param);

        // Expects at least three '|'-separated fields: callback key, ad type and event name. For
        // example, "k1|InterstitialAd|onAdDismissed" runs the callback stored under k1 with 关闭. A
        // string with fewer fields fails on the index access.
        string[] result = param.Split('|');
        string key = result[0];

        switch (result[1])
        {
            // Banner events are recognised but run no callback.
            case "BannerAd":
                {
                    switch (result[2])
                    {
                        case "onAdClick":
                            break;
                        case "onAdFailed":
                            break;
                        case "onAdReady":
                            break;
                        case "onAdShow":
                            break;
                        case "onVerify":
                            break;
                        case "onAdClose":
                            break;
                        case "NoAD":
                            break;
                    }
                }
                break;
            case "InterstitialAd":
                {
                    switch (result[2])
                    {
                        case "onAdClick":
                            break;
                        case "onAdFailed":
                            break;
                        case "onAdReady":
                            break;
                        case "onAdShow":
                            // Unlike the dismiss and no-ad cases, this lookup omits the true
                            // argument to CallBackManager.Get.
                            CallBackManager.Get(key).Run(CallBackManager.ADResult.展示结束);
                            break;
                        case "onVerify":
                            break;
                        case "onAdDismissed":
                            CallBackManager.Get(key, true).Run(CallBackManager.ADResult.关闭);
                            break;
                        case "NoAD":
                            CallBackManager.Get(key, true).Run(CallBackManager.ADResult.没有广告);
                            break;
                    }
                }
                break;
            case "SplashAd":
                {
                    switch (result[2])
                    {
                        case "onAdClick":
                            break;
                        case "onAdFailed":
                            // For splash ads, a failure is reported as 没有广告 and a dismissal as 关闭.
                            CallBackManager.Get(key, true).Run(CallBackManager.ADResult.没有广告);
                            break;
                        case "onAdReady":
                            break;
                        case "onAdShow":
                            break;
                        case "onVerify":
                            break;
                        case "onAdDismissed":
                            CallBackManager.Get(key, true).Run(CallBackManager.ADResult.关闭);
                            break;
                    }
                }
                break;
        }
    }
}
