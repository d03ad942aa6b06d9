/*
 * Wraps an analytics SDK behind one static API that dispatches to a Java class on Android and to
 * native functions on iOS. Awake creates the Java class handle, so on Android it must run before
 * Start and before any static call. Start initialises the SDK with the platform's inspector
 * fields, sets the player to the device identifier and logs "T01". FixedUpdate accumulates session
 * time, which OnApplicationPause logs as "T02" on pause and resets on resume. Other platforms get
 * no SDK calls; only Log(key, value) writes there, to the Unity console.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class TJNormetiaAnalysis : MonoBehaviour
{
    public string productId_android;
    public string productId_ios;

    public string channelId_android;
    public string channelId_ios;

    /// <summary>
    /// Native entry points linked into the iOS player; they are reached only from the IPhonePlayer
    /// branches.
    /// </summary>
    [DllImport("__Internal")]
    static extern void TJNormetiaAnalysis_Init(string productId, string channelId, string appId);
    [DllImport("__Internal")]
    static extern void TJNormetiaAnalysis_SetPlayer(string playerId);
    [DllImport("__Internal")]
    static extern void TJNormetiaAnalysis_GuestLogin();
    [DllImport("__Internal")]
    static extern void TJNormetiaAnalysis_FacebookLogin(string openId, string openToken);
    [DllImport("__Internal")]
    static extern void TJNormetiaAnalysis_LogPayment();
    [DllImport("__Internal")]
    static extern void TJNormetiaAnalysis_GAPLog();
    [DllImport("__Internal")]
    static extern void TJNormetiaAnalysis_Log(string key, string value);
    [DllImport("__Internal")]
    static extern void TJNormetiaAnalysis_Count(string key);

    /// <summary>
    /// Assigned only on Android, in Awake. Every Android branch below calls through it, so those
    /// calls depend on Awake having run first.
    /// </summary>
    static AndroidJavaClass AJC = null;

    /// <summary>
    /// Seconds in the foreground since start or the last resume, summed in fixed steps.
    /// </summary>
    private float time;

    void Awake()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                AJC = new AndroidJavaClass("com.tj.sdk.TJNormetiaAnalysis");
                break;
        }
    }

    void Start()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                // The iOS init also receives an app id made by prepending "id" to TJSDK.AppId. The
                // Android init gets only the product and channel.
                TJNormetiaAnalysis_Init(productId_ios, channelId_ios, "id" + TJSDK.AppId);
                break;
            case RuntimePlatform.Android:
                AJC.CallStatic("Init", productId_android, channelId_android);
                break;
        }

        SetPlayer(SystemInfo.deviceUniqueIdentifier);
        Debug.Log("deviceUniqueIdentifier = " + SystemInfo.deviceUniqueIdentifier);

        Log("T01");
    }

    void FixedUpdate()
    {
        // Adds one fixed step per physics tick, so the total approximates elapsed time; for
        // example, 1500 ticks at a 0.02 step give 30.
        time += Time.fixedDeltaTime;
    }

    void OnApplicationPause(bool pause)
    {
        if(pause)
            Log("T02", time.ToString("0"));
        else
            time = 0;
    }

    public static void SetPlayer(string playerId)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                AJC.CallStatic("SetPlayer", playerId);
                break;
            case RuntimePlatform.IPhonePlayer:
                TJNormetiaAnalysis_SetPlayer(playerId);
                break;
        }
    }

    public static void GuestLogin()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                AJC.CallStatic("GuestLogin");
                break;
            case RuntimePlatform.IPhonePlayer:
                TJNormetiaAnalysis_GuestLogin();
                break;
        }
    }

    public static void FacebookLogin(string openId, string openToken)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                AJC.CallStatic("FacebookLogin", openId, openToken);
                break;
            case RuntimePlatform.IPhonePlayer:
                TJNormetiaAnalysis_FacebookLogin(openId, openToken);
                break;
        }
    }

    public static void LogPayment(string iabPurchaseOriginalJson=null, string iabPurchaseSignature=null)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                AJC.CallStatic("LogPayment", iabPurchaseOriginalJson, iabPurchaseSignature);
                break;
            case RuntimePlatform.IPhonePlayer:
                TJNormetiaAnalysis_LogPayment();
                break;
        }
    }

    public static void GAPLog()
    {
        // Android has no counterpart; only iOS calls the native function.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                break;
            case RuntimePlatform.IPhonePlayer:
                TJNormetiaAnalysis_GAPLog();
                break;
        }
    }

    /// <summary>
    /// On iOS this passes null as the value. Unlike the two-argument overload, it prints nothing on
    /// other platforms.
    /// </summary>
    public static void Log(string key)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                AJC.CallStatic("Log", key);
                break;
            case RuntimePlatform.IPhonePlayer:
                TJNormetiaAnalysis_Log(key, null);
                break;
        }       
    }

    public static void Log(string key, string value)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                AJC.CallStatic("Log", key, value);
                break;
            case RuntimePlatform.IPhonePlayer:
                TJNormetiaAnalysis_Log(key, value);
                break;
            default:
                Debug.Log(key + " = " + value);
                break;
        }
    }

    public static void Log(string key, Dictionary<string, object> dic)
    {
        // A null dictionary logs nothing at all, while an empty one logs an empty string.
        if (dic != null)
        {
            string pairs = string.Empty;
            foreach (var pair in dic)
            {
                pairs += "`" + pair.Key + ":" + pair.Value;
            }
            // The pairs are joined with backquotes, so {a:1, b:2} becomes "`a:1`b:2". Substring(1)
            // then drops the leading backquote to give "a:1`b:2".
            Log(key, pairs.Length > 0 ? pairs.Substring(1) : pairs);
        }
    }

    public static void Count(string key)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                AJC.CallStatic("Count", key);
                break;
            case RuntimePlatform.IPhonePlayer:
                TJNormetiaAnalysis_Count(key);
                break;
        }
    }
}
