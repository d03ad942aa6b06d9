using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One permission in the consent dialog.
/// </summary>
public class PermissionRow : MonoBehaviour
{
    public Text title;
    public Text text;
    public Text detail;

    public void Set(string title, string text, string detail)
    {
        this.title.text = title;
        this.text.text = text;
        this.detail.text = detail;
    }
}
