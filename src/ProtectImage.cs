using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen blocker over the canvas (Prefabs/ProtectImage) while a purchase is open. Counted:
/// every Add needs a Sub, and the blocker goes when the count is back to 0.
/// </summary>
public static class ProtectImage
{
    static int count = 0;
    static Image image = null;

    /// <summary>
    /// dim darkens the screen; otherwise the blocker is clear.
    /// </summary>
    public static void Add(bool dim)
    {
        if (image == null)
        {
            image = PrefabManager.New("ProtectImage").GetComponent<Image>();
            image.transform.SetParent(MyCanvas.Main.transform, false);
        }
        image.color = new Color(0, 0, 0, dim ? 0.5f : 0);
        image.transform.SetAsLastSibling();
        image.gameObject.SetActive(true);
        count++;
    }

    public static void Sub()
    {
        count--;
        image.gameObject.SetActive(count > 0);
    }
}
