// Stand-in for the Umeng analytics SDK (Umeng.Analytics): the call is printed.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("[Umeng.Analytics] StartWithAppKeyAndChannelId appKey=" + appKey + " channel=" + channelId);
        }
    }
}
