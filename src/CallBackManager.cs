using System.Collections.Generic;

/// <summary>
/// The results the SDKs answer with, and the CallBackInfos waiting for a plug-in's answer, found
/// again by the key passed to the plug-in.
/// </summary>
public static class CallBackManager
{
    public enum ADResult
    {
        发放奖励,
        不发奖励,
        没有广告,
        展示结束,
        关闭,
    }

    public enum PayResult
    {
        成功,
        失败,
        错误,
        统计,
    }

    public enum ShareResult
    {
        成功,
        失败,
    }

    public enum RestoreResult
    {
        成功,
        失败,
    }

    static Dictionary<string, CallBackInfo> waiting = new Dictionary<string, CallBackInfo>();
    static int lastKey = 0;

    public static string Set(CallBackInfo cbi)
    {
        lastKey++;
        string key = lastKey.ToString();
        waiting[key] = cbi;
        return key;
    }

    /// <summary>
    /// An unknown or removed key gives an empty CallBackInfo, so a late answer runs nothing.
    /// </summary>
    public static CallBackInfo Get(string key, bool remove = false)
    {
        CallBackInfo cbi;
        if (!waiting.TryGetValue(key, out cbi))
        {
            return new CallBackInfo();
        }
        if (remove)
        {
            waiting.Remove(key);
        }
        return cbi;
    }
}
