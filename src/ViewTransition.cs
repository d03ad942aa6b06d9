using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A cover over the whole canvas (Prefabs/ViewTransition): fades in, runs the action, fades out,
/// then runs OnEnd. Counts unscaled time, so it also runs while the game is paused (timeScale 0).
/// </summary>
public class ViewTransition : MonoBehaviour
{
    const float FadeTime = 0.15f;

    public CanvasGroup cg;
    Action action;
    Action onEnd;

    public static ViewTransition Fade(Action action)
    {
        ViewTransition vt = PrefabManager.New("ViewTransition").GetComponent<ViewTransition>();
        vt.transform.SetParent(MyCanvas.Main.transform, false);
        vt.cg.alpha = 0;
        vt.action = action;
        vt.StartCoroutine(vt.DoFade());
        return vt;
    }

    public void OnEnd(Action end)
    {
        onEnd += end;
    }

    IEnumerator DoFade()
    {
        for (float t = 0; t < FadeTime; t += Time.unscaledDeltaTime)
        {
            cg.alpha = t / FadeTime;
            yield return null;
        }
        cg.alpha = 1;
        action();
        // Stays over the view the action may have built.
        transform.SetAsLastSibling();
        for (float t = 0; t < FadeTime; t += Time.unscaledDeltaTime)
        {
            cg.alpha = 1 - t / FadeTime;
            yield return null;
        }
        Destroy(gameObject);
        if (onEnd != null)
        {
            onEnd();
        }
    }
}
