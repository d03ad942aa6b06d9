using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The "+N" label over the launch point: it rises 100 and fades over 1 s, then goes.
/// </summary>
public class AddBallTag : MonoBehaviour {
    public Text tagText;

    public void Set(Transform parent, Vector3 position, string text)
    {
        transform.SetParent(parent, false);
        transform.localPosition = position;
        tagText.text = text;
        transform.DOLocalMoveY(position.y + 100, 1f);
        tagText.DOFade(0, 1f).OnComplete(() => Destroy(gameObject));
    }
}
