/*
 * Shows a save marker whose button wobbles every two seconds. After a rewarded ad, it stores Y in
 * GameData.ArchiveFloor, plays a slide-and-fade confirmation and then destroys itself. Until then,
 * each MoveDown call fades it further, and the fourth call removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ArchiveFlag : MonoBehaviour {
    public CanvasGroup CG;
    public int Y;

    public Text saveInfo;
    public Text successInfo;
    public Button saveButton;

    /// <summary>
    /// Counts accepted MoveDown calls and sets both the fade level and when the object is removed.
    /// </summary>
    int moveDownCount = 0;
    void Start() {
        StartCoroutine(shakeAdButton());
    }

    IEnumerator shakeAdButton() {
        // A new shake starts every 2 s, and each shake lasts about 0.75 s, so shakes never
        // overlap.
        while (true) {
            StartCoroutine(shake());
            yield return new WaitForSeconds(2f);
        }
    }

    IEnumerator shake() {
        float t = 0;
        while (t <= 0.75f) {
            // A damped sine with a 0.15 s period, whose 20-degree amplitude shrinks linearly to
            // zero at 0.75 s; for example, t=0.0375 gives sin(π/2)*20*0.95 = 19 degrees.
            saveButton.transform.eulerAngles = Vector3.forward * Mathf.Sin(t / 0.15f *2* Mathf.PI) * 20f * (1 - t / 0.75f);
            yield return 1;
            t += Time.deltaTime;
        }
    }
    public void ClickSave() {
        CallBackInfo callInfo = new CallBackInfo();
        callInfo.Add(CallBackManager.ADResult.发放奖励, () =>
        {
            // Disabling this component makes MoveDown ignore later calls, and killing the tweens
            // and restoring alpha stops any fade in progress.
            saveButton.enabled = false;
            GameData.ArchiveFloor = Y;
            enabled = false;
            CG.DOKill();
            CG.alpha = 1;
            StartCoroutine(DoAnimation());
        });
        TJSDK.ShowIncentivized(callInfo,"game_skip");
        TJNormetiaAnalysis.Log("T0Q", "save_video");
    }

    IEnumerator DoAnimation() {
        saveInfo.transform.DOLocalMoveY(saveInfo.transform.localPosition.y - 100, 0.6f);
        saveButton.transform.DOLocalMoveY(saveButton.transform.localPosition.y - 100, 0.6f);
        saveInfo.DOColor(new Color(1f, 1f, 1f, 0f), 0.6f);
        saveButton.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0f), 0.6f);
        yield return new WaitForSeconds(0.6f);
        // The success text starts where the save text ended, 100 units lower, and rises back up.
        successInfo.transform.localPosition = saveInfo.transform.localPosition;
        successInfo.transform.DOLocalMoveY(successInfo.transform.localPosition.y + 100, 0.6f);
        successInfo.DOColor(new Color(1f, 1f, 1f, 1f), 0.6f);
        yield return new WaitForSeconds(0.9f);
        successInfo.DOColor(new Color(1f, 1f, 1f, 0f), 0.6f);
        yield return new WaitForSeconds(0.6f);
        CG.DOFade(0, 1.2f).OnComplete(() => {
            Destroy(gameObject);
        });
    }

    public void MoveDown() {
        if (enabled)
        {
            moveDownCount++;
            transform.DOKill();
            CG.DOKill();
            // The target alpha drops by 0.33 per call (1, 0.67, 0.34, 0.01), and the object is
            // destroyed once the fourth fade finishes.
            CG.DOFade(Mathf.Clamp01(1f - 0.33f * (moveDownCount - 1)), 0.5f).OnComplete(() => {
                if (moveDownCount > 3) {
                    Destroy(gameObject);
                }
            });
            // Raycast blocking is turned off at once, so the flag can't be clicked while it fades
            // out.
            if (moveDownCount > 3) {
                CG.blocksRaycasts = false;
            }
        }
    }
}
