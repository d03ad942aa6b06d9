/*
 * Prepares share assets and dispatches a share action by platform. Awake fixes the icon and image
 * file paths under persistentDataPath. Start waits one frame, copies the share URL from
 * TJSDK.AppUrl and writes each assigned texture to its path as a PNG. Share sends the URL to
 * TJFacebook on iOS, sends the product name, image path and URL to TJShareSDK on Android, and
 * reports success elsewhere.
 */
using UnityEngine;
using System.Collections;

public class TJShare : MonoBehaviour
{
    public Texture2D shareIcon;
    public Texture2D shareImage;

    public static string IconPath;
    public static string ImagePath;
    public static string ShareUrl;
    
    void Awake()
    {
        IconPath = Application.persistentDataPath + "/Icon.png";
        ImagePath = Application.persistentDataPath + "/ShareImage.png";
    }

    IEnumerator Start()
    {
        // Yielding defers TJSDK.AppUrl and the file writes by one frame.
        yield return 1;

        ShareUrl = TJSDK.AppUrl;
        if(shareIcon != null)
            System.IO.File.WriteAllBytes(IconPath, shareIcon.EncodeToPNG());
        if(shareImage != null)
            System.IO.File.WriteAllBytes(ImagePath, shareImage.EncodeToPNG());
    }

    //获取分享链接
    IEnumerator GetShareUrl()
    {
        // Retries every 2 seconds until a request succeeds, then overwrites ShareUrl with the
        // reply's "shareurl" value.
        while(true)
        {
            WWW www = new WWW("http://console.example/redsystem/api/check?appId=YOUR_APP_ID&locationInfo=1");
            yield return www;
            if(string.IsNullOrEmpty(www.error))
            {
                var dic = MiniJSON.Json.Deserialize(www.text) as System.Collections.IDictionary;
                ShareUrl = dic["shareurl"].ToString();
                Debug.Log("ShareUrl = " + ShareUrl);
                break;
            }
            else
            {
                Debug.Log("error = " + www);
                yield return new WaitForSeconds(2);
            }
        }
    }

    /// <summary>
    /// 分享
    /// </summary>
    public static void Share(CallBackInfo cbi)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                // The iOS share sends only the URL; the other three text arguments are empty.
                TJFacebook.Share(string.Empty, string.Empty, string.Empty, ShareUrl, cbi);
                break;
            case RuntimePlatform.Android:
                TJShareSDK.Share(cbi, Application.productName, null, ImagePath, ShareUrl);
                break;
            default:
                cbi.Run(CallBackManager.ShareResult.成功);
                break;
        }
    }
}
