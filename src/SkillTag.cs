/*
 * On-screen tag for an active ball power-up. Each instance adds itself to the static SkillTags
 * list on Awake and leaves it on destroy. Start picks icon and label from ballType, and
 * FixedUpdate counts down and calls RefreshUI, which fades the tag over its last second and
 * destroys it at zero. Missile, BottomWall, FloatBoard and Enlarge tags use their own duration set
 * by Reset; SlowZone and Power tags follow GameControl's timers instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillTag : MonoBehaviour {

    /// <summary>
    /// Holds every tag between its Awake and its OnDestroy.
    /// </summary>
    public static List<SkillTag> SkillTags = new List<SkillTag>();
    public CanvasGroup canvasGroup;
    public Image iconImage;
    public Text nameText;

    public Ball.BallType ballType;

    /// <summary>
    /// Seconds left for the duration-timed types; starts at 0 and Reset sets it to 3.
    /// </summary>
    float duration;

    private void OnDestroy()
    {
        SkillTags.Remove(this);
    }

    private void Awake()
    {
        SkillTags.Add(this);
    }

    // Use this for initialization
    void Start () {
	
        // Other ball types match no case and keep the prefab's icon and text.
        switch(ballType)
        {
            case Ball.BallType.Missile:
                iconImage.sprite = SpriteManager.Load("Ball/0_0001_图层-3");
                nameText.text = "MISSILE";
                break;
            case Ball.BallType.BottomWall:
                iconImage.sprite = SpriteManager.Load("Ball/0_0007_图层-9");
                nameText.text = "FLOOR BAR";
                break;
            case Ball.BallType.FloatBoard:
                iconImage.sprite = SpriteManager.Load("Ball/0_0003_图层-5");
                nameText.text = "SUB BAR";
                break;
            case Ball.BallType.SlowZone:
                iconImage.sprite = SpriteManager.Load("Ball/0_0000_图层-2");
                nameText.text = "SLOW";
                break;
            case Ball.BallType.Enlarge:
                iconImage.sprite = SpriteManager.Load("Ball/0_0006_图层-8");
                nameText.text = "BAR SIZE UP";
                break;
            case Ball.BallType.Power:
                iconImage.sprite = SpriteManager.Load("Ball/0_0004_图层-6");
                nameText.text = "POWER BALL";
                break;
        }

    }

    /// <summary>
    /// Restarts the three-second timer for duration-timed types; SlowZone and Power are untouched
    /// because they read GameControl.
    /// </summary>
    public void Reset()
    {
        switch (ballType)
        {
            case Ball.BallType.Missile:
            case Ball.BallType.BottomWall:
            case Ball.BallType.FloatBoard:
            case Ball.BallType.Enlarge:
                duration = 3;
                break;
        }
    }

    public void RefreshUI()
    {
        switch (ballType)
        {
            case Ball.BallType.Missile:
            case Ball.BallType.BottomWall:
            case Ball.BallType.FloatBoard:
            case Ball.BallType.Enlarge:
                // Alpha stays 1 above one second, then equals the time left, e.g. 0.4 seconds
                // gives alpha 0.4, and at 0 or below the tag is destroyed.
                if (duration > 1)
                {
                    canvasGroup.alpha = 1;
                }
                else if (duration > 0)
                    canvasGroup.alpha = duration;
                else
                    Destroy(gameObject);
                break;
            case Ball.BallType.SlowZone:
                if(GameControl.Instance.slowZoneTime > 1)
                {
                    canvasGroup.alpha = 1;
                }
                else if (GameControl.Instance.slowZoneTime > 0)
                    canvasGroup.alpha = GameControl.Instance.slowZoneTime;
                else
                    Destroy(gameObject);
                break;
            case Ball.BallType.Power:
                if (GameControl.Instance.powerTime > 1)
                {
                    canvasGroup.alpha = 1;
                }
                else if (GameControl.Instance.powerTime > 0)
                    canvasGroup.alpha = GameControl.Instance.powerTime;
                else
                    Destroy(gameObject);
                break;
        }
    }

    void FixedUpdate()
    {
        // duration also drops for SlowZone and Power tags, but RefreshUI ignores it for them.
        duration -= Time.fixedDeltaTime;

        RefreshUI();
    }
}
