/*
 * End-of-run screen: on start it saves a new best score, counts the shown score up to the run's
 * score and offers a five-second revive countdown while the run's revived flag is unset.
 * FixedUpdate drains the countdown and, when it runs out, sets revived so Refresh swaps the offer
 * for the buttons. Revive plays a reward ad whose result either revives the run or uses up the
 * offer. Share builds a message from the score and grants coins on success.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameSettlementView : View<GameSettlementView>
{
    public Text scoreText;
    public Text maxScoreText;

    public Text reviveTimeText;
    public GameObject reviveGO;
    public GameObject buttonsGO;
    public GameObject shareGO;

    public CanvasGroup tapInfo;
    public Image timeImage;

    private Tweener scoreTween;
    private AudioSource timerAS;
    /// <summary>
    /// Seconds left on the revive offer; FixedUpdate divides by the same 5 for the fill, e.g. 2.5
    /// left gives a fill of 0.5.
    /// </summary>
    private float waitReviveTime = 5;
    private Sequence shareSequence;

    /// <summary>
    /// The share pulse loops with -1 and never ends on its own, so both tweens are killed here with
    /// the view.
    /// </summary>
    private void OnDestroy()
    {
        if (scoreTween != null)
        {
            scoreTween.Kill();
        }
        if (shareSequence != null)
        {
            shareSequence.Kill();
        }
    }

    // Use this for initialization
    void Start()
    {
        base.Start();

        if (GameData.MaxScore < GameControl.Score)
        {
            GameData.MaxScore = GameControl.Score;
        }

        // The tween drives this local from 0 to the run's score over 1.2 seconds, and OnUpdate
        // copies it into scoreText on each step.
        int shownScore = 0;
        scoreTween = DOTween.To(() => { return shownScore; }, (x) => shownScore = x, GameControl.Score, 1.2f)
            .OnUpdate(() => { scoreText.text = string.Empty + shownScore; });

        // The timer source must exist before Refresh, which plays it when the revive offer is
        // shown.
        timerAS = gameObject.AddComponent<AudioSource>();
        timerAS.clip = SoundManager.Sounds[SoundManager.SoundType.timer];
        timerAS.volume = 1;

        Refresh();

        // The share button pulses between scale 1 and 1.2, 0.6 seconds each way, until the
        // sequence is killed.
        shareSequence = DOTween.Sequence().Append(shareGO.transform.DOScale(Vector3.one * 1.2f, 0.6f))
            .Append(shareGO.transform.DOScale(Vector3.one, 0.6f)).SetLoops(-1);
    }

    void FixedUpdate()
    {
        if (reviveGO.activeSelf)
        {
            waitReviveTime -= Time.fixedDeltaTime;

            if (waitReviveTime > 0)
            {
                timeImage.fillAmount = waitReviveTime / 5f;
            }
            else
            {
                timeImage.fillAmount = 0;
                // Disabling the component stops FixedUpdate, so this timeout branch runs once.
                this.enabled = false;
                GameControl.Instance.revived = true;
                Refresh();
            }
        }
    }

    public override void Refresh()
    {
        base.Refresh();

        maxScoreText.text = GameData.MaxScore.ToString();

        // revived marks the single revive chance as used; once true only the buttons show and the
        // game_over insert config is checked.
        if (
            GameControl.Instance.revived
        )
        {
            reviveGO.SetActive(false);
            buttonsGO.SetActive(true);

            NormetiaAbtConfig<InsertAbt>.Get("game_over").CheckAndShow();
        }
        else
        {
            reviveGO.SetActive(true);
            buttonsGO.SetActive(false);

            timerAS.Play();
        }
    }

    public void Revive()
    {
        // Stops the countdown so the offer cannot expire during the ad. A skipped or missing ad
        // uses up the revive, so Refresh shows the buttons.
        this.enabled = false;

        reviveGO.SetActive(false);

        CallBackInfo callBackInfo = new CallBackInfo();
        callBackInfo.Add(CallBackManager.ADResult.发放奖励, () =>
        {
            // The view is removed before DoRevive so play resumes without the settlement screen on
            // top.
            MyCanvas.Main.RemoveCurrentView();
            GameControl.Instance.DoRevive();
            TJSDK.GAEvent("FKMS_FHCG");
        });

        callBackInfo.Add(CallBackManager.ADResult.不发奖励, () =>
        {
            GameControl.Instance.revived = true;
            Refresh();
        });

        callBackInfo.Add(CallBackManager.ADResult.没有广告, () =>
        {
            GameControl.Instance.revived = true;
            Refresh();
            TJSDK.ShowMessage("No ADS!");
        });

        TJSDK.ShowIncentivized(callBackInfo, "game_continue");
        TJSDK.GAEvent("FKMS_FHDJ");
    }

    public void MainMenu()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.ReturnRoot();
        });
    }

    public void Replay()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.RemoveCurrentView();
            MyCanvas.Main.RefreshCurrentView();
        });

        TJSDK.GAEvent("FKMS_JSJM_CXKS");
    }

    public void Share()
    {
        string str = "半分钟我就不行了，可是还想玩。。。#我的跳弹#获得了{0}分超过了全国{1}%的人。说我太快？那你敢来试试吗！？";

        // Score bands pick the percentage: 8 gives 15 and 25 gives 50; above 40 it grows one per
        // point and caps at 99, so 45 gives 75 and 69 or more gives 99.
        if (GameControl.Score <= 5)
        {
            str = string.Format(str, GameControl.Score, 5);
        }
        else if (GameControl.Score <= 10)
        {
            str = string.Format(str, GameControl.Score, 15);
        }
        else if (GameControl.Score <= 20)
        {
            str = string.Format(str, GameControl.Score, 20);
        }
        else if (GameControl.Score <= 30)
        {
            str = string.Format(str, GameControl.Score, 50);
        }
        else if (GameControl.Score <= 40)
        {
            str = string.Format(str, GameControl.Score, 70);
        }
        else
        {
            str = string.Format(str, GameControl.Score, Mathf.Min(99, 70 + (GameControl.Score - 40)));
        }

        CallBackInfo callBackInfo = new CallBackInfo();

        callBackInfo.Add(CallBackManager.ShareResult.成功, () =>
        {
            // The coin reward depends on GameData.CheakShareRewardState; either way a successful
            // share stops the pulse and resets the button scale to 1.
            if (GameData.CheakShareRewardState())
            {
                GameData.Coin += 5;
                TJSDK.ShowMessage("Share\u00A0Success, +5 coins");
            }
            else
            {
                TJSDK.ShowMessage("Share\u00A0Success");
            }

            if (shareSequence != null)
            {
                shareSequence.Kill();
            }

            shareGO.transform.localScale = Vector3.one;
        });

        TJShare.Share(callBackInfo);
    }
}
