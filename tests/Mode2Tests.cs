// Mode 2, from another version of the game: the ad ball and its tag, the relive view's No and the pause view.
using UnityEngine;
using Xunit;

public class Mode2Tests : GameTest
{
    /// <summary>
    /// Ad balls 0 and 1 expect the tags SLOW and MISSILE. Ball 9 expects the ad ball image hidden
    /// and no SkillTag, so Find gives null and the tag compares as null.
    /// </summary>
    [Theory]
    [InlineData(0, "SLOW")]
    [InlineData(1, "MISSILE")]
    [InlineData(9, null)]
    public void AdBallShowsItsTagForItsTime(int ball, string tag)
    {
        var menu = View<MainMenuView>.Current;
        Do("click MainMenuView.Ad2Ball " + ball, "click ConfirmAd2BallView.Yes");
        // Yes keeps the menu current and only stores the chosen ball for the next round.
        Assert.Same(menu, Current);
        Do("click MainMenuView.Mode2", "wait 1");
        Assert.Equal(tag != null, View<GameView>.Current.adBallImage.gameObject.activeSelf);
        Do("click GameView.AdBallClick", "wait 1");
        Assert.Equal(tag, Find<SkillTag>()?.nameText.text);
        // After 2.5 more seconds every tag has left SkillTags.
        Do("wait 2.5");
        Assert.Empty(SkillTag.SkillTags);
    }

    [Fact]
    public void ReliveNoEndsTheRound()
    {
        // The score is set before the round starts. On fresh data MaxScore is 0, so the No click
        // records 12 as the best.
        GameControl.Score = 12;
        Do("click MainMenuView.Mode2", "wait 1");
        View<GameReliveView>.GetInstance();
        Do("click GameReliveView.No");
        Assert.IsType<GameSettlementView>(Current);
        Assert.Equal(12, GameData.MaxScore);
        // Waiting past the settlement countdown leaves the round marked revived.
        Do("wait 5.5");
        Assert.True(GameControl.Instance.revived);
    }

    [Theory]
    [InlineData(CallBackManager.ADResult.不发奖励)]
    [InlineData(CallBackManager.ADResult.没有广告)]
    public void ReviveWithoutTheAdShowsTheButtons(CallBackManager.ADResult answer)
    {
        Do("click MainMenuView.Mode2", "wait 1");
        View<GameReliveView>.GetInstance();
        Do("click GameReliveView.No");
        // The answer is set after No, so only the Revive click's ad gets it. A skipped or missing
        // ad still marks the round revived and shows the buttons.
        TJAvidly.RewardAnswer = answer;
        Do("click GameSettlementView.Revive");
        Assert.True(GameControl.Instance.revived);
        Assert.True(View<GameSettlementView>.Current.buttonsGO.activeSelf);
    }

    [Fact]
    public void PauseViewFreezesAndContinues()
    {
        Do("click MainMenuView.Mode2", "wait 1", "click GameView.Pause");
        Assert.IsType<GamePauseView2>(Current);
        // Pausing sets timeScale to 0, and Continue puts it back to 1.
        Assert.Equal(0, Time.timeScale);
        Do("click GamePauseView2.Continue");
        Assert.IsType<GameView>(Current);
        Assert.Equal(1, Time.timeScale);
    }
}
