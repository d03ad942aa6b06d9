/*
 * Maps each purchase type to a store product ID and a price, and routes purchases and restores to
 * the iOS or Android store wrapper. Purchase first attaches a statistics callback to the
 * CallBackInfo under PayResult.统计. That callback reports the product ID and price through
 * TJAppsFlyer and logs the payment through TJNormetiaAnalysis. Purchase then hands the same
 * CallBackInfo to TJAppPurchase or TJGooglePurchase. On other platforms a purchase is reported as
 * successful at once, and Restore does nothing.
 */
using UnityEngine;

public class TJIAP : MonoBehaviour
{
    /// <summary>
    /// Member names are used as they stand; GetPID and GetPrice each switch over all six of them.
    /// </summary>
    public enum PurchaseType
    {
        _200金币,
        _500金币,
        _1200金币,
        移除广告,
        全部解锁,
        道具1Dollar,
    }

    public static string GetPID(PurchaseType pt)
    {
        // Returns an empty string on platforms other than iOS and Android. Within the two
        // platforms, the iOS and Android IDs for the same type differ only in their leading
        // numeric segment.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                switch (pt)
                {
                    case PurchaseType._200金币:
                        return "600053.com.renrirel.ballz.purchase.99";
                    case PurchaseType._500金币:
                        return "600053.com.renrirel.ballz.purchase.199";
                    case PurchaseType._1200金币:
                        return "600053.com.renrirel.ballz.purchase.299";
                    case PurchaseType.移除广告:
                        return "600053.com.renrirel.ballz.remove.299";
                    case PurchaseType.全部解锁:
                        return "600061.com.renrirel.ballz.skin.599";
                    case PurchaseType.道具1Dollar:
                        return "600061.com.renrirel.ballz.item.100";
                }
                break;
            case RuntimePlatform.Android:
                switch (pt)
                {
                    case PurchaseType._200金币:
                        return "600060.com.renrirel.ballz.purchase.99";
                    case PurchaseType._500金币:
                        return "600060.com.renrirel.ballz.purchase.199";
                    case PurchaseType._1200金币:
                        return "600060.com.renrirel.ballz.purchase.299";
                    case PurchaseType.移除广告:
                        return "600060.com.renrirel.ballz.remove.299";
                    case PurchaseType.全部解锁:
                        return "600060.com.renrirel.ballz.skin.599";
                    case PurchaseType.道具1Dollar:
                        return "600060.com.renrirel.ballz.item.100";
                }
                break;
        }
        return string.Empty;
    }

    public static float GetPrice(PurchaseType pt)
    {
        // The price does not depend on the platform. For example, _1200金币 and 移除广告 both return
        // 2.99 and 道具1Dollar returns 1. The final 0 is reached only by a value outside the six
        // members.
        switch (pt)
        {
            case PurchaseType._200金币:
                return 0.99f;
            case PurchaseType._500金币:
                return 1.99f;
            case PurchaseType._1200金币:
                return 2.99f;
            case PurchaseType.移除广告:
                return 2.99f;
            case PurchaseType.全部解锁:
                return 5.99f;
            case PurchaseType.道具1Dollar:
                return 1;
        }
        return 0;
    }

    /// <summary>
    /// 购买
    /// </summary>
    public static void Purchase(PurchaseType pt, CallBackInfo cbi)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                // The 统计 callback is added before the store call, so it is already on cbi when the
                // store wrapper runs results. The lambda captures pt and recomputes the ID and
                // price when it runs.
                cbi.Add(CallBackManager.PayResult.统计, () => 
                {
                    TJAppsFlyer.PurchaseEvent(GetPID(pt), GetPrice(pt));
                    TJNormetiaAnalysis.LogPayment();
                });
                TJAppPurchase.Purchase(GetPID(pt), cbi);
                break;
            case RuntimePlatform.Android:
                cbi.Add(CallBackManager.PayResult.统计, () =>
                {
                    TJAppsFlyer.PurchaseEvent(GetPID(pt), GetPrice(pt));
                    // On Android the payment log also passes TJGooglePurchase.PurchaseData and
                    // DataSignature, which are read when the callback runs rather than when the
                    // purchase starts.
                    TJNormetiaAnalysis.LogPayment(TJGooglePurchase.PurchaseData, TJGooglePurchase.DataSignature);
                });
                TJGooglePurchase.Purchase(GetPID(pt), cbi);
                break;
            default:
                // Editor and desktop builds skip the store and report 成功 straight away; no
                // statistics callback is added on this path.
                cbi.Run(CallBackManager.PayResult.成功);
                break;
        }
    }

    /// <summary>
    /// 恢复
    /// </summary>
    public static void Restore(CallBackInfo cbi)
    {
        // Only iOS and Android have a restore path; on other platforms cbi is never run.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                TJAppPurchase.Restore(cbi);
                break;
            case RuntimePlatform.Android:
                TJGooglePurchase.Restore(cbi);
                break;
        }
    }
}
