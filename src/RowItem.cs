using UnityEngine;

/// <summary>
/// One cell of a mode 1 row, a block or a prop: column X (0 to 6) of floor Y.
/// </summary>
public class RowItem : MonoBehaviour {
    public int X;
    public int Y;

    // The item leaves the lists in its OnDestroy, at the end of the frame.
    public void Remove()
    {
        Destroy(gameObject);
    }
}
