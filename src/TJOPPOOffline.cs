/*
 * Wraps an Android Java payment object. Start creates and initialises it, and DoPay registers the
 * caller's CallBackInfo and passes its key together with amount, name and info. The Java side
 * answers through TJOPPOOffline_OnPayCallBack with "status|key". The handler runs the stored
 * callback with the matching PayResult name as a string.
 */
using UnityEngine;

public class TJOPPOOffline : MonoBehaviour
{
    private static AndroidJavaObject _TJOPPOOffline = null;

    public enum PayResult
    {
        支付成功,
        支付取消,
        支付失败,
        运营商支付,
        All
    }
    
    void Start()
    {
        _TJOPPOOffline = new AndroidJavaObject("com.tj.sdk.TJOPPOOffline");
        _TJOPPOOffline.Call("Init", "YOUR_OPPO_APP_SECRET");
    }
    
    public static void DoPay(int amount, string name, string info, CallBackInfo cbi)
    {
        _TJOPPOOffline.Call("DoPay", CallBackManager.Set(cbi), amount, name, info);
    }

    public static void DoExit()
    {
        _TJOPPOOffline.Call("DoExit");
    }

    public static void OnPause()
    {
        _TJOPPOOffline.Call("OnPause");
    }
    public static void OnResume()
    {
        _TJOPPOOffline.Call("OnResume");
    }

    public void TJOPPOOffline_OnPayCallBack(string param)
    {
        Debug.Log("param = " + param);

        string[] result = param.Split('|');

        // Success maps to 支付成功, Failure to 支付失败, Cancel to 支付取消 and Operator to 运营商支付; any other
        // status runs nothing. The key is the second field here, whereas the ad and share handlers
        // read it first.
        switch (result[0])
        {
            case "Success":
                CallBackManager.Get(result[1], true).Run(PayResult.支付成功.ToString());
                break;
            case "Failure":
                CallBackManager.Get(result[1], true).Run(PayResult.支付失败.ToString());
                break;
            case "Cancel":
                CallBackManager.Get(result[1], true).Run(PayResult.支付取消.ToString());
                break;
            case "Operator":
                CallBackManager.Get(result[1], true).Run(PayResult.运营商支付.ToString());
                break;
        }
    }
}
