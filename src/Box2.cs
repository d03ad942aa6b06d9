using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A block of mode 1 showing its hit points. It is in GameControl2.boxes from Awake to OnDestroy;
/// AddBox makes rows in rising Y, so the list stays lowest row first.
/// </summary>
public class Box2 : RowItem {
    public Text hpText;
    public int HP;

    // False when the block takes no more hits: bombed, or on the ground at game over.
    public bool Enable { get; set; } = true;

    void Awake()
    {
        GameControl2.Instance.boxes.Add(this);
    }

    // The list is left here and not in Bomb, because Bomb is called from loops over boxes
    // (ClearRow, DoOver, DoRevive, ToHighScore).
    void OnDestroy()
    {
        GameControl2.Instance.boxes.Remove(this);
    }

    public void SetHP(int hp)
    {
        HP = hp;
        hpText.text = HP.ToString();
    }

    public void DoDamage(int damage)
    {
        if (!Enable)
            return;
        SetHP(Mathf.Max(HP - damage, 0));
        if (HP == 0)
        {
            Bomb();
        }
    }

    public void Bomb()
    {
        Enable = false;
        SoundManager.Play(SoundManager.SoundType.bomb);
        Destroy(gameObject);
    }
}
