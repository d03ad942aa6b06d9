/*
 * Passes msg to the static ShowMessage method of an Android Java class.
 */
using UnityEngine;

public class TJAndroid : MonoBehaviour
{
    public static void ShowMessage(string msg)
    {
        new AndroidJavaClass("com.tj.sdk.TJAndroid").CallStatic("ShowMessage", msg);
    }
}
