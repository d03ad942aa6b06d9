using UnityEngine;

/// <summary>
/// Round state of the mode entered through MainMenuView.Mode2. It sits on GameView's "GameControl"
/// child.
/// </summary>
public class GameControl : MonoBehaviour {
    public static GameControl Instance;
    public static int Score;
    // The ad ball chosen for this round.
    public static Ball.BallType AdBallType;

    public bool revived;
    // Seconds left of these effects, counted down in game time.
    public float slowZoneTime;
    public float powerTime;

    void Awake()
    {
        Instance = this;
    }

    void FixedUpdate()
    {
        slowZoneTime = Mathf.Max(0, slowZoneTime - Time.fixedDeltaTime);
        powerTime = Mathf.Max(0, powerTime - Time.fixedDeltaTime);
    }

    public void GameOver()
    {
        View<GameSettlementView>.GetInstance();
    }

    public void DoRevive()
    {
        revived = true;
    }

    public void ApplyAdBallEffect()
    {
        // 3 s, as SkillTag uses for the other types.
        switch (AdBallType)
        {
            case Ball.BallType.SlowZone:
                slowZoneTime = 3;
                break;
            case Ball.BallType.Power:
                powerTime = 3;
                break;
        }
        GameView.Instance.AddSkillTag(AdBallType);
    }
}
