using UnityEngine;

/// <summary>
/// Pages side by side, one child a page; only the page currentHorizontalId is shown.
/// </summary>
public class MyScrollView : MonoBehaviour {
    public int currentHorizontalId;

    void Start()
    {
        Show();
    }

    public void Left()
    {
        currentHorizontalId = Mathf.Max(currentHorizontalId - 1, 0);
        Show();
    }

    public void Right()
    {
        currentHorizontalId = Mathf.Min(currentHorizontalId + 1, transform.childCount - 1);
        Show();
    }

    void Show()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == currentHorizontalId);
        }
    }
}
