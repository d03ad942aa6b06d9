// The tests' base: a fresh game booted as the host boots it, in the tests' own data folder, with its printed lines kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly string Dir = Path.Combine(Path.GetTempPath(), "ballblocks-tests-" + Environment.ProcessId);
    readonly TextWriter console = Console.Out;
    readonly StringWriter Out = new StringWriter();
    int mark;

    protected GameTest()
    {
        Console.SetOut(Out);
        Boot();
    }

    /// <summary>A script's exception (which the engine only prints) or a host command that found no target fails the test.</summary>
    public void Dispose()
    {
        Player.Reset();
        Console.SetOut(console);
        Directory.Delete(Dir, true);
        Assert.DoesNotMatch("Exception: |nothing named|nothing to touch|several | has no ", Out.ToString());
    }

    protected static GameControl2 GC => GameControl2.Instance;
    protected static BaseView Current => MyCanvas.Main.CurrentView;
    /// <summary>What the game printed since the last boot.</summary>
    protected string Printed => Out.ToString().Substring(mark);

    /// <summary>A new game on empty data; prefs sets what the test needs before the start.</summary>
    protected void Boot(Action prefs = null)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Dir);
        Player.Reset();
        mark = Out.GetStringBuilder().Length;
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        TJGooglePurchase.AnswerPaid = false;
        TJAvidly.RewardAnswer = CallBackManager.ADResult.发放奖励;
        GameControl2.Score = 0;
        GameControl.Score = 0;
        GameControl.AdBallType = Ball.BallType.Normal;
        prefs?.Invoke();
        Restart();
    }

    /// <summary>The app started again on the data it has.</summary>
    protected static void Restart()
    {
        Player.Reset();
        Player.Boot(typeof(MyCanvas).Assembly);
        Player.Frame();
    }

    /// <summary>Host commands, one a line.</summary>
    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
    }

    protected static void Play() => Do("click MainMenuView.Mode1", "wait 1");

    protected static void Shoot() => Do("down 360 400", "up 360 700", "wait 0.5");

    /// <summary>A volley: shot, then every ball at the bottom.</summary>
    protected static void Volley()
    {
        Shoot();
        foreach (var b in GC.balls.ToArray()) Touch(b, Find<ColliderMessage>());
        Do("wait 1");
    }

    /// <summary>The round over: a saved round at floor 6 played two volleys, to the round-over screen.</summary>
    protected void RoundOver(Action prefs = null)
    {
        Boot(() => { Save(6); prefs?.Invoke(); });
        Play();
        Volley();
        Volley();
        Do("wait 0.5");
    }

    protected static void Touch(Component a, Component b)
    {
        Player.Touch(a.gameObject, b.gameObject);
        Player.Frame();
    }

    protected static T Find<T>() => All<T>().FirstOrDefault();
    protected static IEnumerable<T> All<T>() => Player.Objects.Select(g => g.GetComponent<T>()).Where(c => c != null);

    /// <summary>A saved round at that floor: one ball and blocks of 9 on floors 1 and 2.</summary>
    protected static void Save(int passRow, int adCD = 0) =>
        PlayerPrefs.SetString("GameData.GameProgress", JsonUtility.ToJson(new GameControlData
        {
            passRow = passRow, adPropCD = adCD, ballCount = 1, shotPosition = Vector2.down * 385, boxes = { "3,1,9", "2,2,9" }
        }));

    protected static string Cells(IEnumerable<RowItem> items) =>
        string.Join(" ", items.Select(i => i.X + "," + i.Y + "," + (i is Box2 b ? b.HP : (int)((Prop)i).type)).OrderBy(s => s));
}
