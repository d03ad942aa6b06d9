using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A ball of mode 1, dressed in the selected theme. Split copies (isFaker) fade away on landing.
/// </summary>
public class Ball2 : MonoBehaviour {
    public Rigidbody2D rb2D;
    public Image ballImage;
    public bool popUp;
    public bool isFaker;
    public Vector2 lastVelocity;
    bool power;

    public static Ball2 Create()
    {
        Ball2 ball = PrefabManager.New("Ball2").GetComponent<Ball2>();
        ball.Refresh();
        return ball;
    }

    // Kept for the pop-up bounce, which reflects the velocity the ball had before the bottom.
    void FixedUpdate()
    {
        lastVelocity = rb2D.velocity;
    }

    /// <summary>
    /// Theme i as ShopThemeItem shows it: 1 to 5 tinted, 6 to 17 the sprite "Ballz/skin/(i+1)",
    /// 0 plain. Random (18) picks one of the owned themes (ThemeList bits 0 to 17) on every call.
    /// </summary>
    public void Refresh()
    {
        int i = (int)Mathf.Log(GameData.SelectTheme, 2);
        if (i == 18)
        {
            do
            {
                i = Random.Range(0, 18);
            } while ((GameData.ThemeList & (1 << i)) == 0);
        }
        ballImage.color = i >= 1 && i <= 5 ? GameData.GetThemeColor(i) : Color.white;
        ballImage.overrideSprite = i >= 6 ? SpriteManager.Load("Ballz/skin/" + (i + 1)) : null;
    }

    public void Calm()
    {
        power = false;
        Refresh();
    }

    public void ToPower()
    {
        power = true;
        ballImage.color = Color.yellow;
    }

    public void FadeOut()
    {
        rb2D.velocity = Vector2.zero;
        ballImage.DOFade(0, 0.3f).OnComplete(() => Destroy(gameObject));
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Box2 box = collision.gameObject.GetComponent<Box2>();
        if (box != null)
        {
            // A power ball or a berserker round hits three times as hard.
            box.DoDamage(power || GameControl2.Instance.berserker ? 3 : 1);
            SoundManager.Play(SoundManager.SoundType.Plop);
        }
        // It only acts on a near-flat flight.
        GameControl2.Instance.CheckAddScatter(this);
    }
}
