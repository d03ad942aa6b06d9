/*
 * Sets the pointer grid's cell size and vertical spacing linearly from k; k 1 gives 28 and 43.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShotPointer : MonoBehaviour {

    public GridLayoutGroup gridLayoutGroup;
    float maxStrength = 1;

	public void Set(float k)
    {
        gridLayoutGroup.cellSize = Vector2.one * (13f + 15f * k);
        gridLayoutGroup.spacing = Vector2.up * (17.8f + 25.5f * k);
    }
}
