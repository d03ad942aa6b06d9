// The round-over screen of mode 1: the game over, revive, countdown, skin pages, unlock all and the share.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RoundOverTests : GameTest
{
    /// <summary>
    /// Read anew on each use, so each assertion sees whichever round-over view is current.
    /// </summary>
    GameSettlementView2 Over => View<GameSettlementView2>.Current;

    /// <summary>
    /// A saved floor 6 plus two volleys settles at 7. A best of 3 is raised to 7, and a best of 20
    /// is kept.
    /// </summary>
    [Theory]
    [InlineData(3, 7)]
    [InlineData(20, 20)]
    public void GameOverSettlesTheFloorAndKeepsTheBest(int best, int kept)
    {
        RoundOver(() => GameData.MaxScore = best);
        Assert.Same(Over, Current);
        Assert.Equal(kept, GameData.MaxScore);
        // The block saved at row 1 with 9 HP ends disabled at y 480. A ball touching it leaves all
        // 9 HP.
        var ground = GC.boxes[0];
        Assert.Equal(1, ground.Y);
        Assert.False(ground.Enable);
        Assert.Equal(480, ground.transform.localPosition.y, 3);
        Touch(GC.balls[0], ground);
        Assert.Equal(9, ground.HP);
        // Game over deletes the saved round and shows only the revive offer.
        Assert.False(PlayerPrefs.HasKey("GameData.GameProgress"));
        Assert.True(Over.reviveGO.activeSelf);
        Assert.False(Over.buttonsGO.activeSelf || Over.unlockAllGO.activeSelf || Over.adRewardGO2.activeSelf);
    }

    [Fact]
    public void ReviveClearsTheTwoBottomRowsAndPlaysOn()
    {
        RoundOver();
        // Revive removes every block on rows 1 and 2 and saves the round again. The next volley
        // still raises passRow by one.
        Do("click GameSettlementView2.Revive", "wait 0.1");
        Assert.IsType<GameView2>(Current);
        Assert.True(GC.enabled && GC.revived);
        Assert.All(GC.boxes, b => Assert.True(b.Y > 2));
        Assert.True(PlayerPrefs.HasKey("GameData.GameProgress"));
        int row = GC.passRow;
        Volley();
        Assert.Equal(row + 1, GC.passRow);
    }

    [Theory]
    [InlineData(CallBackManager.ADResult.不发奖励)]
    [InlineData(CallBackManager.ADResult.没有广告)]
    public void ReviveWithoutTheAdShowsTheButtonsAndKeepsRunning(CallBackManager.ADResult answer)
    {
        RoundOver();
        // The answer applies only to the ad that the Revive click asks for.
        TJAvidly.RewardAnswer = answer;
        Do("click GameSettlementView2.Revive");
        Assert.True(GC.revived && Over.buttonsGO.activeSelf);
        Assert.Contains("ShowInterstitial place=game_over", Printed);
        // Coins are set directly. After one frame the text reads GameData again: 50 coins over the
        // 380 price of the first skin page.
        GameData.Coin = 50;
        Do("wait 0.1");
        Assert.Equal("50/380", Over.coinText.text);
    }

    [Fact]
    public void CountdownRunsOutToTheButtons()
    {
        RoundOver();
        // A 5.5 second wait lets the revive countdown run out with no click, and the same
        // interstitial line is printed.
        Do("wait 5.5");
        Assert.True(GC.revived);
        Assert.False(Over.reviveGO.activeSelf);
        Assert.True(Over.buttonsGO.activeSelf);
        Assert.Contains("ShowInterstitial place=game_over", Printed);
    }

    [Fact]
    public void SkinPagesShowTheirPriceAndSell()
    {
        // Worked numbers: with 400 coins, page 1 costs 360. Buying it leaves 40 and selects bit
        // 16, and the text drops the price part.
        RoundOver(() => GameData.Coin = 400);
        Do("wait 5.5");
        Assert.Equal("400/380", Over.coinText.text);
        Do("click skinGO.Right");
        Assert.Equal(1, Over.msv.currentHorizontalId);
        // Once the view has moved to page 1, page0 is no longer found.
        Assert.False(GameObject.Find("page0"));
        Assert.Equal("400/360", Over.coinText.text);
        Do("click page1.Buy");
        Assert.Equal(40, GameData.Coin);
        Assert.Equal(1 << 16, GameData.SelectTheme);
        Assert.Equal("40", Over.coinText.text);
    }

    [Fact]
    public void UnlockAllUnpaidUnlocksNothing()
    {
        RoundOver();
        // With unpaid billing, ThemeList stays at bit 0 alone and the unlock-all offer stays up.
        Do("wait 5.5", "click GameSettlementView2.UnlockAll");
        Assert.Equal(1, GameData.ThemeList);
        Assert.True(Over.unlockAllGO.activeSelf);
        Assert.False(GameObject.Find("ProtectImage(Clone)"));
    }

    /// <summary>
    /// RightToLeft finds the last Share call printed, so the key belongs to the newest share.
    /// </summary>
    string ShareKey() => Regex.Match(Printed, @"TJShareSDK\.Share\((\d+),", RegexOptions.RightToLeft).Groups[1].Value;
    /// <summary>
    /// Counts the share messages printed since this boot.
    /// </summary>
    int Messages => Regex.Matches(Printed, "ShowMessage\\(Share").Count;

    [Fact]
    public void ShareAnswerPaysTheBonusOnceAndAnUsedKeyRunsNothing()
    {
        RoundOver();
        Do("wait 5.5");
        Assert.False(Over.adRewardGO2.activeSelf);
        Do("click GameSettlementView2.Share");
        string first = ShareKey();
        // The first completed share pays 5 coins, hides the share button and shows the second
        // reward offer.
        Do($"send TJSDK TJShareSDK_OnShareResult {first}|onComplete");
        Assert.Equal(5, GameData.Coin);
        Assert.False(Over.shareGO.activeSelf);
        Assert.True(Over.adRewardGO2.activeSelf);
        Do("click GameSettlementView2.Share");
        // A second share the same day pays nothing more but still prints a message.
        Do($"send TJSDK TJShareSDK_OnShareResult {ShareKey()}|onComplete");
        Assert.Equal(5, GameData.Coin);
        Assert.Equal(2, Messages);
        // The first key was used once already, so resending it runs nothing and the message count
        // stays 2.
        Do($"send TJSDK TJShareSDK_OnShareResult {first}|onComplete");
        Assert.Equal(2, Messages);
    }
}
