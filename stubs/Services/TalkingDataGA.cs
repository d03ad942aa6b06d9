// Stand-in for the TalkingData game analytics SDK (TalkingDataGA): the call is printed.
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("[TalkingDataGA] OnStart appId=" + appId + " channel=" + channelId);
    }
}
