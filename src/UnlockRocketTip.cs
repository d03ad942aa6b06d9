using UnityEngine;

/// <summary>
/// The mark on the row in boxContent where the rocket unlocks. Its object hides itself in Awake
/// (so Instance is set) until ShowTip.
/// </summary>
public class UnlockRocketTip : MonoBehaviour {
    static UnlockRocketTip Instance = null;

    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public static void ShowTip(Vector3 position)
    {
        Instance.transform.localPosition = position;
        Instance.gameObject.SetActive(true);
    }

    public static void HideTip()
    {
        Instance.gameObject.SetActive(false);
    }
}
