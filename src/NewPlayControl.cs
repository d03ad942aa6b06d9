using UnityEngine;

/// <summary>
/// The first-game hint in GameView2. Its object hides itself in Awake (so Instance is set) and
/// shows only after Open; it hides during each shot and comes back after. Close removes it for
/// good, and the statics then do nothing.
/// </summary>
public class NewPlayControl : MonoBehaviour {
    static NewPlayControl Instance = null;
    bool opened = false;

    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public static void Open()
    {
        if (Instance != null)
        {
            Instance.opened = true;
            Instance.gameObject.SetActive(true);
        }
    }

    public static void Close()
    {
        if (Instance != null)
            Destroy(Instance.gameObject);
    }

    public static void OnOneShotStart()
    {
        if (Instance != null)
            Instance.gameObject.SetActive(false);
    }

    public static void OnOneShotEnd()
    {
        if (Instance != null)
            Instance.gameObject.SetActive(Instance.opened);
    }
}
