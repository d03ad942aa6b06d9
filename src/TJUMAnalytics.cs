/*
 * Starts Umeng.Analytics at Start with the app key for the running platform (iOS or Android) and
 * TJSDK.ChannelId; other platforms start nothing.
 */
using UnityEngine;

public class TJUMAnalytics : MonoBehaviour
{
    public string appKey_android;
    public string appKey_ios;

    void Start()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                Umeng.Analytics.StartWithAppKeyAndChannelId(appKey_ios, TJSDK.ChannelId);
                break;
            case RuntimePlatform.Android:
                Umeng.Analytics.StartWithAppKeyAndChannelId(appKey_android, TJSDK.ChannelId);
                break;
        }
    }
}
