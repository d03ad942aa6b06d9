/*
 * Pause screen that toggles the stored music and sound flags on SoundManager and leaves the pause
 * by fading back to the game or to the main menu. Each toggle calls RefreshUI, which re-reads both
 * flags, so the close markers match the stored state.
 */
using UnityEngine;


public class GamePauseView : View<GamePauseView> {

    public GameObject musicClose;
    public GameObject soundClose;

    // Use this for initialization
    void Start()
    {
        base.Start();

        RefreshUI();

    }

    public void RefreshUI()
    {
        if (SoundManager.MusicState)
        {
            musicClose.SetActive(false);
        }
        else
        {
            musicClose.SetActive(true);
        }

        if (SoundManager.SoundState)
        {
            soundClose.SetActive(false);
        }
        else
        {
            soundClose.SetActive(true);
        }
    }

    public void GoOn()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.RemoveCurrentView();
        }).OnEnd(() =>
        {
            // timeScale returns to 1 only after the fade ends, not when the view is removed inside
            // the fade.
            Time.timeScale = 1;
        });
    }

    public void Home()
    {
        ViewTransition.Fade(() =>
        {
            // Here timeScale is reset inside the fade callback, before the jump back to the main
            // menu view.
            Time.timeScale = 1;
            MyCanvas.Main.ReturnTo(View<MainMenuView>.Info);
        });
    }

    public void Music()
    {
        SoundManager.MusicState = !SoundManager.MusicState;
        RefreshUI();
    }

    public void Sound()
    {
        SoundManager.SoundState = !SoundManager.SoundState;
        RefreshUI();
    }
}
