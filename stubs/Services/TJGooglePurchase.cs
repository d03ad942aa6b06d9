// Stand-in for the TJGooglePurchase billing plug-in: every purchase answers unpaid and restore answers failed,
// unless a test's own code sets AnswerPaid.
using UnityEngine;

public static class TJGooglePurchase
{
    // Set only by a test's own call: no start, setting, file or host command sets it.
    public static bool AnswerPaid;
    public static string PurchaseData;
    public static string DataSignature;

    public static void Purchase(string pid, CallBackInfo cbi)
    {
        Debug.Log("[TJGooglePurchase] Purchase pid=" + pid + " paid=" + AnswerPaid);
        if (!AnswerPaid)
        {
            cbi.Run(CallBackManager.PayResult.失败);
            return;
        }
        PurchaseData = "{\"productId\":\"" + pid + "\"}";
        DataSignature = "test:" + pid;
        cbi.Run(CallBackManager.PayResult.成功);
        cbi.Run(CallBackManager.PayResult.统计);
    }

    public static void Restore(CallBackInfo cbi)
    {
        Debug.Log("[TJGooglePurchase] Restore");
        cbi.Run(CallBackManager.RestoreResult.失败);
    }
}
