// Stand-in for the TJFacebook share plug-in: the call is printed.
using UnityEngine;

public static class TJFacebook
{
    public static void Share(string title, string text, string image, string url, CallBackInfo cbi)
    {
        Debug.Log("[TJFacebook] Share title=" + title + " text=" + text + " image=" + image + " url=" + url);
    }
}
