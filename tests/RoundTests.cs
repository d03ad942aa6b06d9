// Mode 1: the shot, the volley's end, blocks, props, the saved round, the save flag, the rocket, the power-up offer
// and the pause.
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    /// <summary>
    /// The round's first ball; a new round starts with one.
    /// </summary>
    Ball2 Ball => GC.balls[0];

    [Fact]
    public void VolleyEndsWithANewRowAndThePickedBall()
    {
        // With MaxScore 0, the new-player hint shows and the rocket offer stays hidden.
        Play();
        Assert.True(Find<NewPlayControl>().gameObject.activeSelf);
        Assert.False(Find<HighScoreRocket>().gameObject.activeSelf);
        Shoot();
        Assert.True(GC.shotting);
        // The shot leaves at speed 9, checked to three decimals.
        Assert.Equal(9, Ball.rb2D.velocity.magnitude, 3);
        // AddProp(3, type) puts a prop in column 3. Touching a Ball prop removes it, and the
        // TempBall it leaves is sent to the bottom.
        var prop = GC.AddProp(3, Prop.PropType.Ball);
        Touch(Ball, prop);
        Assert.True(prop == null);
        Touch(Find<TempBall>(), Find<ColliderMessage>());
        // After 10 seconds the flash button shows, and pressing it runs time at 5 until the volley
        // ends.
        Do("wait 10");
        Assert.True(GC.flashImage.gameObject.activeSelf);
        Do("click GameControl2.FlashSpeed");
        Assert.Equal(5, Time.timeScale);
        Touch(Ball, Find<ColliderMessage>());
        Do("wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GC.flashImage.gameObject.activeSelf);
        Assert.False(GC.shotting);
        // At the volley's end: floor 2, the picked ball makes 2 balls, the temp ball is gone and
        // the block content sits at y -200.
        Assert.Equal(2, GC.passRow);
        Assert.Equal(2, GC.balls.Count);
        Assert.Null(Find<TempBall>());
        Assert.Equal(-200, GC.boxContent.localPosition.y, 3);
    }

    [Fact]
    public void BlockGoesAtItsLastHitAndPowerHitsThreeTimesAsHard()
    {
        Play();
        // Worked damage from 8 HP: a normal hit leaves 7, a power ball takes 3 to leave 4, and
        // berserker on a calm ball takes 3 to leave 1. The last normal hit removes the block from
        // the screen and from GC.boxes.
        var box = GC.boxes[0];
        box.SetHP(8);
        Touch(Ball, box);
        Assert.Equal(7, box.HP);
        Ball.ToPower();
        Touch(Ball, box);
        Assert.Equal(4, box.HP);
        Ball.Calm();
        GC.berserker = true;
        Touch(Ball, box);
        Assert.Equal(1, box.HP);
        GC.berserker = false;
        int count = GC.boxes.Count;
        Touch(Ball, box);
        Assert.True(box == null);
        Assert.Equal(count - 1, GC.boxes.Count);
    }

    [Fact]
    public void CoinPropPaysOneCoinAndGoes()
    {
        Play();
        var prop = GC.AddProp(3, Prop.PropType.Coin);
        // On empty data the coin prop brings coins to 1, then goes.
        Touch(Ball, prop);
        Assert.Equal(1, GameData.Coin);
        Assert.True(prop == null);
    }

    [Fact]
    public void ScatterSendsTheBallUpAtTheSameSpeed()
    {
        Play();
        // A flat (9, 0) flight hits Scatter. Speed stays 9, the new direction lies within 30
        // degrees of up (0.01 of slack), and the prop counts one hit.
        Ball.rb2D.velocity = new Vector2(9, 0);
        var prop = GC.AddProp(3, Prop.PropType.Scatter);
        Touch(Ball, prop);
        Assert.Equal(9, Ball.rb2D.velocity.magnitude, 3);
        Assert.True(Vector3.Angle(Vector3.up, Ball.rb2D.velocity) <= 30.01f);
        Assert.Equal(1, prop.hitCount);
    }

    [Fact]
    public void FlatFlightGetsAScatterAtTheWallItHeadsTo()
    {
        Play();
        // A near-flat (9, 0.3) flight touching the right wall twice gets one Scatter prop in
        // column 6, four rows under passRow.
        Ball.transform.localPosition = Vector3.zero;
        Ball.rb2D.velocity = new Vector2(9, 0.3f);
        Do("touch Ball2(Clone) RightWall", "touch Ball2(Clone) RightWall");
        var prop = Assert.Single(GC.props);
        Assert.Equal((Prop.PropType.Scatter, 6, GC.passRow - 4), (prop.type, prop.X, prop.Y));
    }

    [Theory]
    [InlineData(Prop.PropType.ClearRow)]
    [InlineData(Prop.PropType.ClearCol)]
    public void ClearPropsHitTheirRowOrColumnOnce(Prop.PropType type)
    {
        Play();
        Volley();
        // The prop goes on row 1 in the first block's column, so both prop types have a block to
        // hit.
        var prop = GC.AddProp(GC.boxes[0].X, 1, type);
        bool Hit(Box2 b) => type == Prop.PropType.ClearRow ? b.Y == 1 : b.X == prop.X;
        var before = GC.boxes.ToDictionary(b => b, b => b.HP);
        Touch(Ball, prop);
        // Each hit block loses exactly 1 and the rest keep their HP; a removed block counts as 0
        // HP. Contains makes sure at least one block was hit, so the check is not empty.
        Assert.All(before, kv => Assert.Equal(kv.Value - (Hit(kv.Key) ? 1 : 0), kv.Key ? kv.Key.HP : 0));
        Assert.Contains(before.Keys, Hit);
    }

    [Fact]
    public void PopUpBallBouncesOnceOffTheBottom()
    {
        Play();
        Shoot();
        var prop = GC.AddProp(3, Prop.PropType.PopUp);
        Touch(Ball, prop);
        Assert.True(Ball.popUp);
        // Velocity (3, -8) is set so the bottom bounce can be checked: it turns to (3, 8), popUp
        // clears and the volley goes on at floor 1.
        Ball.rb2D.velocity = new Vector2(3, -8);
        Do("wait 0.1");
        Touch(Ball, Find<ColliderMessage>());
        Assert.False(Ball.popUp);
        Assert.Equal(new Vector2(3, 8), Ball.rb2D.velocity);
        Assert.Equal(1, GC.passRow);
        // The second bottom touch ends the volley, so floor 2 and the prop is gone.
        Touch(Ball, Find<ColliderMessage>());
        Do("wait 1");
        Assert.Equal(2, GC.passRow);
        Assert.True(prop == null);
    }

    [Fact]
    public void SplitBallFadesAtTheBottomWithoutCounting()
    {
        Play();
        Shoot();
        Touch(Ball, GC.AddProp(3, Prop.PropType.Split));
        // The Split prop adds a faker as the second ball. At the bottom it leaves GC.balls without
        // ending the volley.
        var faker = GC.balls[1];
        Assert.True(faker.isFaker);
        Touch(faker, Find<ColliderMessage>());
        Assert.Single(GC.balls);
        Touch(Ball, Find<ColliderMessage>());
        Do("wait 1");
        Assert.Equal(2, GC.passRow);
        Assert.True(faker == null);
        Assert.Single(GC.balls);
    }

    [Fact]
    public void SavedRoundResumesWithTheSameBlocks()
    {
        Play();
        Volley();
        // Blocks and props become sorted "X,Y,value" text, so the order on screen does not matter.
        string cells = Cells(GC.boxes) + Cells(GC.props);
        // Leaving through pause keeps the round, and Play resumes it at floor 2 with the same
        // cells.
        Do("click GameView2.Pause", "click GamePauseView2.MainMenu", "wait 1");
        Assert.IsType<MainMenuView>(Current);
        Play();
        Assert.Equal(2, GC.passRow);
        Assert.Equal(cells, Cells(GC.boxes) + Cells(GC.props));
    }

    [Fact]
    public void SaveFlagStartsTheNextRoundAtItsFloor()
    {
        // NextArchiveFlagFloor is used once: after one volley the flag stands on row 2 and the
        // setting is back to 0.
        Boot(() => GameData.NextArchiveFlagFloor = 2);
        Play();
        Volley();
        Assert.Equal(2, GC.archiveFlag.Y);
        Assert.Equal(0, GameData.NextArchiveFlagFloor);
        Do("click ArchiveFlag.ClickSave");
        Assert.Equal(2, GameData.ArchiveFloor);
        // Restart starts one floor above the saved floor 2, so passRow 3 with 2 balls, and the
        // saved floor is cleared.
        Do("click GameView2.Pause", "click GamePauseView2.Restart", "wait 1");
        Assert.Equal(3, GC.passRow);
        Assert.Equal(2, GC.balls.Count);
        Assert.Equal(0, GameData.ArchiveFloor);
    }

    [Fact]
    public void RocketJumpsToTheFloorItShows()
    {
        Boot(() => GameData.MaxScore = 50);
        Play();
        Assert.False(Find<NewPlayControl>().gameObject.activeSelf);
        // Boot seeds Random with 7, so the shown floor repeats from run to run. Worked example:
        // floor 25 leads to passRow 28 and 25 balls.
        int floor = int.Parse(Find<HighScoreRocket>().floorText.text);
        Assert.InRange(floor, 20, 29);
        Do("click HighScoreRocket.OnClick", "wait 1.5");
        Assert.Equal(floor + 3, GC.passRow);
        Assert.Equal(floor, GC.balls.Count);
        Assert.Null(Find<HighScoreRocket>());
    }

    [Fact]
    public void RocketOfferGoesWithTheNextRow()
    {
        Boot(() => GameData.MaxScore = 50);
        Play();
        Volley();
        // The rocket offer is gone once a volley adds a row.
        Assert.Null(Find<HighScoreRocket>());
    }

    [Fact]
    public void PowerUpOfferGivesItsPowerAfterTheAd()
    {
        // The round is saved at floor 5 with adCD 2. The seeded random picks which of the three
        // offers shows.
        Boot(() => Save(5, 2));
        Play();
        var view = View<GameView2>.Current;
        int type = GC.adRewardType;
        Assert.True(new[] { view.adRewardGO1, view.adRewardGO2, view.adRewardGO3 }[type].activeSelf);
        // Reward button 0 shows a game_skip reward ad. With the stub's default answer, the reward
        // is given once and the offer stops catching clicks.
        Do("click GameView2.RewardButton 0");
        Assert.Contains("ShowIncentivized place=game_skip", Printed);
        Assert.Equal(1, GC.adRewardCount);
        Assert.False(view.adRewardCG.blocksRaycasts);
        // Type 0 adds a second prop, type 1 turns the ball yellow and type 2 sets berserker.
        Assert.True(type == 0 ? GC.props.Count == 2 : type == 1 ? Ball.ballImage.color == Color.yellow : GC.berserker);
    }

    [Fact]
    public void PauseFreezesThenContinuesRestartsOrLeaves()
    {
        Play();
        Volley();
        var round = GC;
        Do("click GameView2.Pause");
        Assert.IsType<GamePauseView2>(Current);
        // While paused, scaled time stands still through a one second wait.
        float time = Time.time;
        Do("wait 1");
        Assert.Equal(time, Time.time);
        Do("click GamePauseView2.Continue");
        Assert.Same(round, GC);
        Assert.Equal(1, Time.timeScale);
        // Escape opens the pause view again, which the Restart click needs. Restart makes a new
        // round at floor 1 even after a volley.
        Do("key Escape", "click GamePauseView2.Restart", "wait 1");
        Assert.NotSame(round, GC);
        Assert.Equal(1, GC.passRow);
        Do("click GameView2.Pause", "click GamePauseView2.MainMenu", "wait 1");
        Assert.IsType<MainMenuView>(Current);
        Assert.Equal(1, Time.timeScale);
    }
}
