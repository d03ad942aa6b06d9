using UnityEngine;

public class ConfirmAd2BallView : View<ConfirmAd2BallView> {

    public Ball.BallType ballType;

    /// <summary>
    /// Yes shows a reward ad; once it is watched, mode 2 starts with ballType as its ad ball and this view closes.
    /// </summary>
    public void Yes()
    {
        CallBackInfo cbi = new CallBackInfo();
        cbi.Add(CallBackManager.ADResult.发放奖励, () =>
        {
            GameControl.AdBallType = ballType;
            MyCanvas.Main.RemoveCurrentView();
        });
        cbi.Add(CallBackManager.ADResult.没有广告, () => { TJSDK.ShowMessage("No ADS!"); });
        TJSDK.ShowIncentivized(cbi);
    }

    /// <summary>
    /// No closes this view.
    /// </summary>
    public void No()
    {
        MyCanvas.Main.RemoveCurrentView();
    }
}
