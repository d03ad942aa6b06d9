/*
 * Exposes native iOS player functions through thin static wrappers for screen size, message
 * display, app review and native sharing.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class TJiOS : MonoBehaviour
{
    [DllImport("__Internal")]
    static extern string TJiOS_GetScreenSize();

    public static Vector2 ScreenSize
    {
        get
        {
            // Splits a "WxH" reply on 'x', so "750x1334" gives (750, 1334). A reply with no 'x'
            // fails when reading size[1].
            string[] size = TJiOS_GetScreenSize().Split('x');
            return new Vector2(float.Parse(size[0]), float.Parse(size[1]));
        }
    }

    [DllImport("__Internal")]
    private static extern void TJiOS_ShowMessage(string msg);

    public static void ShowMessage(string msg)
    {
        TJiOS_ShowMessage(msg);
    }

    [DllImport("__Internal")]
    private static extern void TJiOS_ReviewApp(string appid);

    public static void ReviewApp(string appid)
    {
        TJiOS_ReviewApp(appid);
    }

    [DllImport("__Internal")]
    static extern void TJiOS_NativeShare(string title, string image, string url);

    public static void NativeShare(string title, string image, string url)
    {
        TJiOS_NativeShare(title, image, url);
    }
}
