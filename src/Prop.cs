using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A pickup or an effect in a row. It is in GameControl2.props from Awake to OnDestroy. Ball and
/// Coin go when a ball touches them; the effects stay, count their hits, and are cleared by
/// AddLineBox.
/// </summary>
public class Prop : RowItem {
    public enum PropType
    {
        Ball,
        Coin,
        Scatter = 3,
        ClearRow,
        ClearCol,
        PopUp,
        Split
    }
    public PropType type;
    public int hitCount;
    public Image iconImage;

    public static Prop Create(PropType pt)
    {
        Prop p = PrefabManager.New("Prop").GetComponent<Prop>();
        p.type = pt;
        p.iconImage.sprite = SpriteManager.Load("Ballz/prop/" + pt);
        return p;
    }

    void Awake()
    {
        GameControl2.Instance.props.Add(this);
    }

    void OnDestroy()
    {
        GameControl2.Instance.props.Remove(this);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Ball2 ball = other.GetComponent<Ball2>();
        if (ball == null)
            return;
        switch (type)
        {
            case PropType.Ball:
            case PropType.Coin:
                SoundManager.Play(type == PropType.Ball ? SoundManager.SoundType.newball : SoundManager.SoundType.newcoin);
                GameControl2.Instance.OnPropTrigger(type, transform.localPosition);
                Remove();
                break;
            case PropType.Scatter:
                SoundManager.Play(SoundManager.SoundType.scatter);
                GameControl2.Instance.Scatter(ball);
                break;
            case PropType.ClearRow:
                SoundManager.Play(SoundManager.SoundType.clear);
                GameControl2.Instance.ClearRow(Y);
                break;
            case PropType.ClearCol:
                SoundManager.Play(SoundManager.SoundType.clear);
                GameControl2.Instance.ClearCol(X);
                break;
            case PropType.PopUp:
                SoundManager.Play(SoundManager.SoundType.popup);
                GameControl2.Instance.PopUp(ball);
                break;
            case PropType.Split:
                SoundManager.Play(SoundManager.SoundType.split);
                GameControl2.Instance.Split(ball, this);
                break;
        }
        hitCount++;
    }

    // Called from a loop over props, so the list is left in OnDestroy.
    public void FadeOut()
    {
        iconImage.DOFade(0, 0.3f).OnComplete(() => Destroy(gameObject));
    }
}
