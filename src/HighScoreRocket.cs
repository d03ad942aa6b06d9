using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The offer in GameView2 to jump to a floor near the best. Its object hides itself in Awake (so
/// Instance is set) until Open; the offer fades away when the next row comes, and once closed it
/// is gone for good.
/// </summary>
public class HighScoreRocket : MonoBehaviour {
    static HighScoreRocket Instance = null;
    public CanvasGroup CG;
    public Text floorText;

    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public static void Open(int floor)
    {
        if (Instance != null)
        {
            Instance.floorText.text = floor.ToString();
            Instance.gameObject.SetActive(true);
        }
    }

    public static void Close()
    {
        if (Instance != null)
            Destroy(Instance.gameObject);
    }

    public static void MoveDown()
    {
        if (Instance != null && Instance.gameObject.activeSelf)
        {
            Instance.CG.blocksRaycasts = false;
            Instance.CG.DOFade(0, 0.5f).OnComplete(Close);
        }
    }

    public void OnClick()
    {
        GameControl2.Instance.ToHighScore();
        Close();
    }
}
