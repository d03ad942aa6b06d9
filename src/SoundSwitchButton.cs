/*
 * Button that toggles SoundManager.SoundState, swaps its icon to match, and logs the toggle to
 * analytics when the current view is the main menu or the second pause screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSwitchButton : MonoBehaviour {

    public Image icon;

    // Use this for initialization
    void Start()
    {
        Refresh();
    }

    void Refresh()
    {

        // The icon is set from the stored state each time rather than flipped.
        if (SoundManager.SoundState)
        {
            icon.overrideSprite = SpriteManager.Load("Ballz/02 #4026");
        }
        else
        {
            icon.overrideSprite = SpriteManager.Load("Ballz/04 #4047");
        }
    }

    public void OnClick()
    {
        SoundManager.SoundState = !SoundManager.SoundState;
        Refresh();

        if(MyCanvas.Main.CurrentView is MainMenuView)
        {
            TJNormetiaAnalysis.Log("T06", "home_music");
        }
        if(MyCanvas.Main.CurrentView is GamePauseView2)
        {
            TJNormetiaAnalysis.Log("T0Q", "pause_music");
        }
    }
}
