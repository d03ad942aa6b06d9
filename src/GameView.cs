/*
 * In-game HUD for the mode MainMenuView.Mode2 opens. It publishes itself through a static Instance
 * set in Awake and shows an icon for GameControl.AdBallType. It also keeps a skill tag per ball
 * type under skillTagContent. Pause opens GamePauseView2, and AdBallClick passes the tap to
 * GameControl.Instance.ApplyAdBallEffect.
 */
using UnityEngine;

public class GameView : View<GameView> {
    /// <summary>
    /// Set in each Awake, so it points to the most recently created GameView.
    /// </summary>
    public static GameView Instance;

    public UnityEngine.UI.Image adBallImage;
    public RectTransform skillTagContent;

    void OnDestroy()
    {
        base.OnDestroy();
    }

    void Awake()
    {
        base.Awake();
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        base.Start();
        RefreshUI();
	}

    public void RefreshUI()
    {
        adBallImage.gameObject.SetActive(true);
        // Six ball types map to sprites, and any other value hides the image. RefreshUI therefore
        // has to run again after AdBallType changes.
        switch (GameControl.AdBallType)
        {
            case Ball.BallType.Missile:
                adBallImage.sprite = SpriteManager.Load("Ball/0_0001_图层-3");
                break;
            case Ball.BallType.BottomWall:
                adBallImage.sprite = SpriteManager.Load("Ball/0_0007_图层-9");
                break;
            case Ball.BallType.FloatBoard:
                adBallImage.sprite = SpriteManager.Load("Ball/0_0003_图层-5");
                break;
            case Ball.BallType.SlowZone:
                adBallImage.sprite = SpriteManager.Load("Ball/0_0000_图层-2");
                break;
            case Ball.BallType.Enlarge:
                adBallImage.sprite = SpriteManager.Load("Ball/0_0006_图层-8");
                break;
            case Ball.BallType.Power:
                adBallImage.sprite = SpriteManager.Load("Ball/0_0004_图层-6");
                break;
            default:
                adBallImage.gameObject.SetActive(false);
                break;
        }

        Debug.Log("GameControl.AdBallType = " + GameControl.AdBallType);
    }

    public void Pause()
    {
        View<GamePauseView2>.GetInstance();
    }

    public void AddSkillTag(Ball.BallType bt)
    {
        // Only these six types get a tag; any other type returns without changes.
        switch (bt)
        {
            case Ball.BallType.Missile:
            case Ball.BallType.BottomWall:
            case Ball.BallType.FloatBoard:
            case Ball.BallType.SlowZone:
            case Ball.BallType.Enlarge:
            case Ball.BallType.Power:
                break;
            default:
                return;
        }

        // A tag already made for this type is reused, so a repeated type resets the tag rather
        // than adding another.
        var skillTag = SkillTag.SkillTags.Find(item => item.ballType == bt);
        if (null == skillTag)
        {
            skillTag = PrefabManager.New("SkillTag").GetComponent<SkillTag>();
            // Passing false keeps the prefab's local layout under the content instead of its world
            // position.
            skillTag.transform.SetParent(skillTagContent, false);
            skillTag.ballType = bt;
        }
        skillTag.Reset();
    }

    public void AdBallClick()
    {
        GameControl.Instance.ApplyAdBallEffect();
    }
}
