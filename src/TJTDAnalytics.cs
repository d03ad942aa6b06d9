/*
 * Starts TalkingDataGA with the inspector app key and TJSDK.ChannelId, then sets the account to
 * the device identifier.
 */
using UnityEngine;

public class TJTDAnalytics : MonoBehaviour
{
    public string appKey;

    void Start()
    {
        //初始化TD
        TalkingDataGA.OnStart(appKey, TJSDK.ChannelId);
        TDGAAccount.SetAccount(SystemInfo.deviceUniqueIdentifier);
    }
}
