/*
 * Bridges an Android Java object that watches for the user leaving the app. Start creates and
 * initialises it on Android only. OnApplicationPause unregisters its receiver while paused and
 * registers it again on resume. The Java side reports events by name to
 * TJHomeWatcherReceiver_OnReceive, which raises the static OnHomekey action.
 */
using UnityEngine;
using System;

public class TJHomeWatcherReceiver : MonoBehaviour
{
    /// <summary>
    /// Stays null on every platform but Android, so the null checks in OnApplicationPause make
    /// pausing a no-op there.
    /// </summary>
    static AndroidJavaObject AJO;

    public static Action OnHomekey = null;

    void Start()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                AJO = new AndroidJavaObject("com.tj.sdk.TJHomeWatcherReceiver");
                AJO.Call("Init");
                break;
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (AJO != null)
            {
                AJO.Call("UnregisterHomeKeyReceiver");
            }
        }
        else
        {
            if (AJO != null)
            {
                AJO.Call("RegisterHomeKeyReceiver");
            }
        }
    }

    public void TJHomeWatcherReceiver_OnReceive(string param)
    {
        Debug.Log("TJHomeWatcherReceiver_OnReceive = " + param);

        // Both "Homekey" and "ActivitySwitch" raise OnHomekey. "Lock", "Assist" and any unknown
        // string do nothing.
        switch (param)
        {
            case "Homekey":
                if (OnHomekey != null)
                    OnHomekey();
                break;
            case "ActivitySwitch":
                if (OnHomekey != null)
                    OnHomekey();
                break;
            case "Lock":
                break;
            case "Assist":
                break;
        }
    }
}
