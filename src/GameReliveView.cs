/*
 * Revive prompt; declining removes the prompt and ends the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameReliveView : View<GameReliveView>
{
    public void Yes()
    {
    }

    public void No()
    {
        MyCanvas.Main.RemoveCurrentView();
        GameControl.Instance.GameOver();
    }
}
