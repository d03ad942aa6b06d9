using UnityEngine;

/// <summary>
/// On the bottom trigger: tells GameControl2 which collider reached the bottom.
/// </summary>
public class ColliderMessage : MonoBehaviour {
    public static Collider2D TriggerCollision2D;

    void OnTriggerEnter2D(Collider2D other)
    {
        TriggerCollision2D = other;
        GameControl2.Instance.OnBallBottomTrigger();
    }
}
