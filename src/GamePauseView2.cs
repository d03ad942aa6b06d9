/*
 * Second pause screen that sets timeScale to 0 when it starts and back to 1 when it is destroyed,
 * so however it closes the game is unpaused. Its buttons close it, restart, or return to the root
 * view, and each choice is logged to analytics.
 */
using UnityEngine;

public class GamePauseView2 : View<GamePauseView2> {

    void OnDestroy()
    {
        base.OnDestroy();
        Time.timeScale = 1;
    }

    void Start()
    {
        base.Start();
        Time.timeScale = 0;
        NormetiaAbtConfig<InsertAbt>.Get("game_pause").CheckAndShow();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BackToTitle()
    {
    }

    public void Resume()
    {
    }

    public void Continue()
    {
        MyCanvas.Main.RemoveCurrentView();

        TJNormetiaAnalysis.Log("T0Q", "pause_continue");
    }

    public void Restart()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.RemoveCurrentView();
            MyCanvas.Main.RefreshCurrentView();
        });

        // A live GameControl2 instance decides which restart event is sent, and only then is saved
        // game progress cleared.
        if (GameControl2.Instance != null)
        {
            GameData.ClearGameProgress();
            TJSDK.GAEvent("PTMS_ZTJM_CXKS");
        }
        else
        {
            TJSDK.GAEvent("FKMS_ZTJM_CXKS");
        }

        TJNormetiaAnalysis.Log("T0Q", "pause_again");
    }
    public void MainMenu()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.ReturnRoot();
        });

        TJNormetiaAnalysis.Log("T0Q", "pause_back");
    }
}
