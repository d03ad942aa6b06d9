/*
 * Bridges an Android Java share class. Share registers the CallBackInfo and passes its key with
 * the title, text, image path and URL. The Java side replies through TJShareSDK_OnShareResult with
 * "key|event".
 */
using UnityEngine;

public class TJShareSDK : MonoBehaviour
{
    /// <summary>
    /// Assigned only on Android, in Awake, so Share works only there.
    /// </summary>
    static AndroidJavaClass AJC;

    void Awake()
    {
        switch(Application.platform)
        {
            case RuntimePlatform.Android:
                AJC = new AndroidJavaClass("com.tj.sdk.TJShareSDK");
                break;
        }
    }
    public static void Share(CallBackInfo cbi, string title, string text, string image, string url)
    {
        AJC.CallStatic("Share", CallBackManager.Set(cbi), title, text, image, url);
    }

    public void TJShareSDK_OnShareResult(string param)
    {
        Debug.Log("TJShareSDK_OnShareResult = " + param);

        string[] result = param.Split('|');
        string key = result[0];

        // onCancel and onError both map to 失败; only onComplete maps to 成功.
        switch (result[1])
        {
            case "onCancel":
                CallBackManager.Get(key, true).Run(CallBackManager.ShareResult.失败);
                break;
            case "onComplete":
                CallBackManager.Get(key, true).Run(CallBackManager.ShareResult.成功);
                break;
            case "onError":
                CallBackManager.Get(key, true).Run(CallBackManager.ShareResult.失败);
                break;
        }
    }
}
