using UnityEngine;

public class Ball : MonoBehaviour {

    /// <summary>
    /// Normal is the plain ball; the others are the power-ups the views show.
    /// </summary>
    public enum BallType
    {
        Normal,
        Missile,
        BottomWall,
        FloatBoard,
        SlowZone,
        Enlarge,
        Power,
    }
}
