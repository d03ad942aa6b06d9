// The rules the jobs rest on: callbacks, saved data, themes, the share bonus, billing, ads and the view stack.
using System;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Both 成功 actions run in the order they were added, and the 失败 action does not run. A result
    /// with no actions, here 错误, runs nothing.
    /// </summary>
    [Fact]
    public void CallBacksRunEveryActionOfTheirResultAndKeysFindThemOnce()
    {
        string log = "";
        var cbi = new CallBackInfo();
        cbi.Add(CallBackManager.PayResult.成功, () => log += "a");
        cbi.Add(CallBackManager.PayResult.成功, () => log += "b");
        cbi.Add(CallBackManager.PayResult.失败, () => log += "x");
        cbi.Run(CallBackManager.PayResult.成功);
        cbi.Run("错误");
        Assert.Equal("ab", log);
        // Set gives each callback info its own key.
        string key = CallBackManager.Set(cbi);
        Assert.NotEqual(key, CallBackManager.Set(new CallBackInfo()));
        // Get with true finds the entry and gives it up. The first 失败 adds x, while the second Get
        // by that key and an unknown key run nothing, so the log ends as "abx".
        CallBackManager.Get(key, true).Run("失败");
        CallBackManager.Get(key).Run("失败");
        CallBackManager.Get("unknown").Run("成功");
        Assert.Equal("abx", log);
    }

    [Fact]
    public void ProgressComesBackWhole()
    {
        Play();
        var ball = GC.balls[0];
        // Builds a round with a faker ball, a coin prop, a flag on row 1, the revive used and two
        // reward uses. It saves the round, then rebuilds the view from the save.
        GC.Split(ball, GC.AddProp(2, 1, Prop.PropType.Split));
        GC.AddProp(4, 1, Prop.PropType.Coin);
        GC.AddArchiveFlag(1);
        GC.revived = true;
        GC.adRewardCount = 2;
        Player.Frame();
        GameData.SaveGameProgress();
        string cells = Cells(GC.boxes) + Cells(GC.props);
        MyCanvas.Main.RefreshCurrentView();
        Player.Frame();
        Assert.Equal(cells, Cells(GC.boxes) + Cells(GC.props));
        // The faker is not kept, so one ball comes back.
        Assert.Single(GC.balls);
        Assert.Equal(1, GC.archiveFlag.Y);
        Assert.True(GC.revived);
        Assert.Equal(2, GC.adRewardCount);
        // Clearing the progress gives a fresh round at floor 1 with no revive and no flag.
        GameData.ClearGameProgress();
        MyCanvas.Main.RefreshCurrentView();
        Player.Frame();
        Assert.Equal(1, GC.passRow);
        Assert.False(GC.revived);
        Assert.Null(GC.archiveFlag);
    }

    [Fact]
    public void ThemeBitsOwnSelectAndDressTheBall()
    {
        GameData.ThemeUnlockAll();
        Assert.True(GameData.ThemeAllUnlocked);
        // Unlock all sets the 18 low bits: (1 << 18) - 1.
        Assert.Equal((1 << 18) - 1, GameData.ThemeList);
        // SelectTheme 1 << 18 is outside the only owned bit, 1 << 3, and the test expects the ball
        // to wear theme 3's color.
        Boot(() => { GameData.ThemeList = 1 << 3; GameData.SelectTheme = 1 << 18; });
        Play();
        Assert.Equal(GameData.GetThemeColor(3), GC.balls[0].ballImage.color);
        // Bit 7 expects the ball sprite named skin/8.
        Boot(() => GameData.SelectTheme = 1 << 7);
        Play();
        Assert.Equal("Ballz/skin/8", GC.balls[0].ballImage.overrideSprite.name);
    }

    [Fact]
    public void ShareBonusOnceADay()
    {
        // The first check of the day is true and uses the day up, and a second check is false.
        // With the stored day set to yesterday in yyyyMMdd, the check is true again.
        Assert.True(GameData.CheakShareRewardState());
        Assert.False(GameData.CheakShareRewardState());
        PlayerPrefs.SetString("GameData.ShareRewardDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        Assert.True(GameData.CheakShareRewardState());
    }

    [Fact]
    public void BillingPaidOnlyByTheTestsCallCreditsCoinsOnce()
    {
        // Billing answers unpaid from boot, so no coins are credited.
        Do("click MainMenuView.Shop", "wait 1", "click coins500.OnClick");
        Assert.Equal(0, GameData.Coin);
        TJGooglePurchase.AnswerPaid = true;
        // A paid answer credits 500. Purchase runs both 成功 and 统计, yet exactly one AppsFlyer event
        // is printed.
        Do("click coins500.OnClick");
        Assert.Equal(500, GameData.Coin);
        Assert.Equal("500", View<ShopView>.Current.coinText.text);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed, @"\[TJAppsFlyer\] PurchaseEvent"));
        Assert.False(GameObject.Find("ProtectImage(Clone)"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NoAdsShowsNoBannerOrInterstitial(bool noAds)
    {
        // Printed holds only this boot's lines, so the banner and interstitial lines come from
        // this start and the pause.
        Boot(() => GameData.NoAds = noAds);
        Play();
        Do("click GameView2.Pause");
        Assert.Equal(!noAds, Printed.Contains("show=True"));
        Assert.Equal(!noAds, Printed.Contains("ShowInterstitial"));
    }

    [Fact]
    public void OverlayClosesToTheViewUnderItAndReturnRootToTheMenu()
    {
        // The shop opens over the round-over view after its countdown. Returning brings back the
        // same view instance, with the bought skin shown owned on page0.
        RoundOver(() => GameData.Coin = 400);
        var over = Current;
        Do("wait 5.5", "click AddCoinButton.OnClick", "wait 1");
        Assert.IsType<ShopView>(Current);
        Do("click ball17.Buy", "click ShopView.ReturnLastView", "wait 1");
        Assert.Same(over, Current);
        Assert.True(GameObject.Find("page0").GetComponent<SettlementViewProductItem>().ownedGO.activeSelf);
        // MainMenu from the round-over view removes both it and the game view.
        Do("click GameSettlementView2.MainMenu", "wait 1");
        Assert.IsType<MainMenuView>(Current);
        Assert.True(View<GameView2>.Current == null && over == null);
    }
}
