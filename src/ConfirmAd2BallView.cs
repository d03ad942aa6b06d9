using UnityEngine;

public class ConfirmAd2BallView : View<ConfirmAd2BallView> {

    public Ball.BallType ballType;

    public void Yes()
    {
        

    }

    /// <summary>
    /// No closes this view; Yes currently performs no action.
    /// </summary>
    public void No()
    {
        MyCanvas.Main.RemoveCurrentView();
    }
}
