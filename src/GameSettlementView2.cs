/*
 * Runs the end-of-round screen. On Start it records a new best score, counts the round score up on
 * a label, sets the next archive flag floor and lays out the screen through Refresh. Refresh shows
 * either a continue panel or a post-continue layout, depending on GameControl2.Instance.revived.
 * While the continue panel is up, FixedUpdate runs a five-second countdown; when it runs out, it
 * sets revived and refreshes. Revive disables the component to stop that countdown, then revives
 * at once or through a rewarded ad. The button handlers log analytics events and receive SDK
 * results through CallBackInfo handlers.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameSettlementView2 : View<GameSettlementView2> {
    public Text coinText;
    public Text scoreText;
    public Text bestText;

    public Text currentScore;
    public Text bestRound;
    public Text bestScore;
    public Text bestCombo;

    public Text reviveTimeText;

    public GameObject reviveGO;
    public GameObject buttonsGO;
    public GameObject shareGO;
    public GameObject optionGO;
    public GameObject skinGO;
    public GameObject shopButtonGO;
    public GameObject adRewardGO;
    public GameObject adRewardGO2;
    public GameObject unlockAllGO;

    public CanvasGroup tapInfo;

    public Image timeImage;
    public Image soundImage;

    public MyScrollView msv;

	/// <summary>
	/// Seconds left on the continue countdown. It starts at 5, and FixedUpdate divides it by the
	/// same 5 for the fill ratio. Nothing here resets it, so each view instance counts down once.
	/// </summary>
	private float waitReviveTime = 5f;

    /// <summary>
    /// Added in Start and played by Refresh when the continue panel shows, so Start must create it
    /// before its first Refresh call.
    /// </summary>
    private AudioSource timerAS;

    /// <summary>
    /// Kept so OnDestroy can kill the count-up tween.
    /// </summary>
    private Tweener scoreTween;

    /// <summary>
    /// Kept so the endless share pulse can be killed on a successful share or in OnDestroy.
    /// </summary>
    private Sequence shareSequence;
	void OnDestroy(){
        if (null != scoreTween) {
            scoreTween.Kill();
        }
        if (null != shareSequence) {
            shareSequence.Kill();
        }
	}
	void Start () {
		base.Start ();
        // The best score is raised first, so the clamp below and ReportScore both use the new
        // best.
        if(GameData.MaxScore < GameControl2.Score)
        {
            GameData.MaxScore = GameControl2.Score;
        }
        int shownScore = 0;
        // Counts an int from 0 up to the round score over 1.2 s. The tween only changes the local,
        // so OnUpdate writes it to the label. OnDestroy kills scoreTween so this callback never
        // touches a destroyed Text.
        scoreTween = DOTween.To(() => {
            return shownScore;
        }, x => { shownScore = x; }, GameControl2.Score, 1.2f).OnUpdate(() => {
            currentScore.text = ""+ shownScore;
        });
        // The guard keeps the clamp's upper bound at 30 or more: MaxScore 38 gives (int)30.4 = 30.
        if (GameData.MaxScore > 37)
        {
            // The floor is the mean of best and round score, kept between 30 and 80% of best. For
            // example, best 50 and round 20 give 35 within 30..40; best 50 and round 50 give 50,
            // clamped to 40.
            GameData.NextArchiveFlagFloor = Mathf.Clamp((GameData.MaxScore + GameControl2.Score) / 2, 30, (int)(GameData.MaxScore * 0.8f));
        }

        // A runtime AudioSource on this object carries the timer clip from SoundManager.
        timerAS = gameObject.AddComponent<AudioSource>();
        timerAS.clip = SoundManager.Sounds[SoundManager.SoundType.timer];
        timerAS.volume = 1;
        Refresh();

        // Pulses the share button from scale 1 to 1.2 and back, 0.6 s each way, looping forever.
        shareSequence = DOTween.Sequence().Append(shareGO.transform.DOScale(Vector3.one * 1.2f, 0.6f)).Append(shareGO.transform.DOScale(Vector3.one, 0.6f)).SetLoops(-1);

        TJSDK.ReportScore(GameData.MaxScore);

        // If the continue was already used, the screen opens in the post-continue layout and the
        // game-over ad check runs here. Otherwise FixedUpdate or the Revive callbacks run it
        // later.
        if (GameControl2.Instance.revived)
        {
            NormetiaAbtConfig<InsertAbt>.Get("game_over").CheckAndShow();
        }
    }

    void Update () {
        // The plain coin count is the default. The switch below replaces it with "coins/N" when
        // the current scroll page's ThemeList bit is clear.
        coinText.text = GameData.Coin.ToString();
        // Page n (0 to 11) tests bit 17 - n and shows denominator 380 - 20n. For example, page 3
        // tests bit 14 and shows Coin + "/320". Pages outside 0 to 11 keep the plain count.
        switch(msv.currentHorizontalId)
        {
            case 0:
                if ((GameData.ThemeList & (1 << 17)) < 1)
                {
                    coinText.text = GameData.Coin + "/380";
                }
                break;
            case 1:
                if ((GameData.ThemeList & (1 << 16)) < 1)
                {
                    coinText.text = GameData.Coin + "/360";
                }
                break;
            case 2:
                if ((GameData.ThemeList & (1 << 15)) < 1)
                {
                    coinText.text = GameData.Coin + "/340";
                }
                break;
            case 3:
                if ((GameData.ThemeList & (1 << 14)) < 1)
                {
                    coinText.text = GameData.Coin + "/320";
                }
                break;
            case 4:
                if ((GameData.ThemeList & (1 << 13)) < 1)
                {
                    coinText.text = GameData.Coin + "/300";
                }
                break;
            case 5:
                if ((GameData.ThemeList & (1 << 12)) < 1)
                {
                    coinText.text = GameData.Coin + "/280";
                }
                break;
            case 6:
                if ((GameData.ThemeList & (1 << 11)) < 1)
                {
                    coinText.text = GameData.Coin + "/260";
                }
                break;
            case 7:
                if ((GameData.ThemeList & (1 << 10)) < 1)
                {
                    coinText.text = GameData.Coin + "/240";
                }
                break;
            case 8:
                if ((GameData.ThemeList & (1 << 9)) < 1)
                {
                    coinText.text = GameData.Coin + "/220";
                }
                break;
            case 9:
                if ((GameData.ThemeList & (1 << 8)) < 1)
                {
                    coinText.text = GameData.Coin + "/200";
                }
                break;
            case 10:
                if ((GameData.ThemeList & (1 << 7)) < 1)
                {
                    coinText.text = GameData.Coin + "/180";
                }
                break;
            case 11:
                if ((GameData.ThemeList & (1 << 6)) < 1)
                {
                    coinText.text = GameData.Coin + "/160";
                }
                break;
        }
    }

    void FixedUpdate()
    {
 
        // Counts down only while the continue panel is active. Refresh hides that panel once
        // revived is set, so the timeout branch runs once.
        if (reviveGO.activeSelf)
        {
            waitReviveTime -= Time.fixedDeltaTime;
            if (waitReviveTime > 0)
            {
                // With 2.5 s left the ring fills to 2.5 / 5 = 0.5.
                timeImage.fillAmount = waitReviveTime / 5f;
            }
            else
            {
                // On timeout the continue is used up: the layout switches to post-continue and the
                // game-over ad check runs.
                timeImage.fillAmount = 0;
                GameControl2.Instance.revived = true;
                Refresh();
                NormetiaAbtConfig<InsertAbt>.Get("game_over").CheckAndShow();
            }
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        // After the continue, option, buttons, skin, ad reward, coin label and unlock-all are
        // shown and the continue panel hidden. Before it, the reverse, and the timer sound starts.
        if (GameControl2.Instance.revived)
        {
            optionGO.SetActive(true);
            reviveGO.SetActive(false);
            buttonsGO.SetActive(true);
            skinGO.SetActive(true);
            adRewardGO.SetActive(true);
            coinText.gameObject.SetActive(true);
            unlockAllGO.SetActive(true);
        }
        else
        {
            optionGO.SetActive(false);
            reviveGO.SetActive(true);
            buttonsGO.SetActive(false);
            skinGO.SetActive(false);
            adRewardGO.SetActive(false);
            coinText.gameObject.SetActive(false);
            timerAS.Play();
        }
        // Checked after both branches, so the unlock-all button stays hidden once every theme is
        // unlocked.
        if(GameData.ThemeAllUnlocked)
        {
            unlockAllGO.SetActive(false);
        }
    }

    public void DoCoin()
    {
        // Killing earlier tweens and resetting scale first makes repeated calls restart from red
        // and scale 1 instead of stacking.
        coinText.DOKill();
        coinText.color = Color.red;
        coinText.DOColor(Color.white, 0.9f);
        shopButtonGO.transform.DOKill();
        shopButtonGO.transform.localScale = Vector3.one;
        // Punch of 0.3 over 0.6 s with vibrato 10 and elasticity 1; OnComplete sets scale back to
        // exactly one.
        shopButtonGO.transform.DOPunchScale(Vector3.one * 0.3f, 0.6f, 10, 1f).OnComplete(() => {
            shopButtonGO.transform.localScale = Vector3.one;
        });
    }

    public void MainMenu()
    {
        // The view change runs inside the fade callback, while the ad check and the log run
        // immediately.
        ViewTransition.Fade(() => {
            MyCanvas.Main.ReturnRoot();
        });

        NormetiaAbtConfig<InsertAbt>.Get("game_restart").CheckAndShow();
        TJNormetiaAnalysis.Log("T0Q", "back_icon");
    }
    public void Replay()
    {
        // Removes this view and refreshes the one under it. ClearGameProgress runs right away,
        // before the fade callback.
        ViewTransition.Fade(() => {
            MyCanvas.Main.RemoveCurrentView();
            MyCanvas.Main.RefreshCurrentView();
        });
        GameData.ClearGameProgress();
        TJSDK.GAEvent("PTMS_JSJM_CXKS");
        NormetiaAbtConfig<InsertAbt>.Get("game_restart").CheckAndShow();
        TJNormetiaAnalysis.Log("T0Q", "replay_icon");
    }
    public void Shop()
    {
        ViewTransition.Fade(() => {
            View<ShopView>.GetInstance();
        });
        TJNormetiaAnalysis.Log("T0C", "T:0`S:settlement_shop");
        TJNormetiaAnalysis.Log("T0Q", "shop_icon");
    }

    public void Share()
    {
        // The template gets MaxScore as {0} and a percentage as {1}, chosen below.
        string desc = "半分钟我就不行了，可是还想玩。。。#我的跳弹#获得了{0}分超过了全国{1}%的人。说我太快？那你敢来试试吗！？";
        // The percentage is 5 up to 10, 10 up to 15, 15 up to 20, and the score rounded down to
        // tens up to 90. Above that it is 90 + (score - 90) / 10, capped at 99, with one decimal.
        // For example, 47 gives 40 and 135 gives "94.5"; 180 or more gives "99.0".
        if (GameData.MaxScore <= 10)
        {
            desc = string.Format(desc, GameData.MaxScore, 5);
        }
        else if (GameData.MaxScore <= 15)
        {
            desc = string.Format(desc, GameData.MaxScore, 10);
        }
        else if (GameData.MaxScore <= 20)
        {
            desc = string.Format(desc, GameData.MaxScore, 15);
        }
        else if (GameData.MaxScore <= 90)
        {
            desc = string.Format(desc, GameData.MaxScore, (GameData.MaxScore / 10) * 10);
        }
        else
        {
            desc = string.Format(desc, GameData.MaxScore, Mathf.Min(99, 90 + (GameData.MaxScore - 90) / 10f).ToString("0.0"));
        }

        CallBackInfo cbi = new CallBackInfo();
        // On success, 5 coins are added only when CheakShareRewardState returns true. The pulse
        // stops with scale reset, and in the post-continue layout the share and first ad buttons
        // give way to adRewardGO2.
        cbi.Add(CallBackManager.ShareResult.成功, () =>
        {
            if (GameData.CheakShareRewardState())
            {
                GameData.Coin += 5;
                TJSDK.ShowMessage("Share\u00A0Success, +5 coins");
            }
            else
            {
                TJSDK.ShowMessage("Share\u00A0Success");
            }
            if (null != shareSequence)
            {
                shareSequence.Kill();
            }
            shareGO.transform.localScale = Vector3.one;

            if (GameControl2.Instance.revived)
            {
                shareGO.SetActive(false);
                adRewardGO.SetActive(false);
                adRewardGO2.SetActive(true);
            }
        });
        TJShare.Share(cbi);

        TJNormetiaAnalysis.Log("T0Q", "share_icon");
    }

    public void AdReward(bool isDouble)
    {
        CallBackInfo cbi = new CallBackInfo();
        cbi.Add(CallBackManager.ADResult.发放奖励, () =>
        {
            // The grant is 20 coins, or 40 when isDouble is set.
            int count = 20;
            if (isDouble)
            {
                count = 40;
            }
            GameData.Coin += count;
            Refresh();
            adRewardGO.SetActive(false);
            adRewardGO2.SetActive(false);
            // The before value is computed as Coin - count. For example, 100 coins after a 20-coin
            // grant logs C:80 and A:100.
            TJNormetiaAnalysis.Log("T0R", "T:0`E:video_coins`C:" + (GameData.Coin - count) + "`A:" + GameData.Coin +"`O:0");
        });
        cbi.Add(CallBackManager.ADResult.没有广告, () =>
        {
            Debug.Log("没有广告");
        });
        TJSDK.ShowIncentivized(cbi, "game_coin");
        TJNormetiaAnalysis.Log("T0Q", "settlement_adcoins");
    }
    public void GameCenter()
    {
        TJSDK.ShowLeaderboard();
        TJSDK.GAEvent("JSJM_PHB");
        TJNormetiaAnalysis.Log("T0Q", "settlement_leaderboard");
    }
    public void Sound()
    {
        SoundManager.SoundState = !SoundManager.SoundState;
        Refresh();
    }
    public void Revive()
    {
        // Disabling stops the FixedUpdate countdown and Update while the ad runs; the skip and
        // no-ad handlers enable the component again.
        enabled = false;
        reviveGO.SetActive(false);
        
        // With NoAds the player is revived at once, without showing an ad.
        if(GameData.NoAds)
        {
            MyCanvas.Main.RemoveCurrentView();
            GameControl2.Instance.DoRevive();
            TJSDK.GAEvent("PTMS_FHCG");
        }
        else
        {
            CallBackInfo cbi = new CallBackInfo();
            cbi.Add(CallBackManager.ADResult.发放奖励, () =>
            {
                // The granted result removes this view and resumes the game through DoRevive.
                MyCanvas.Main.RemoveCurrentView();
                GameControl2.Instance.DoRevive();
                TJSDK.GAEvent("PTMS_FHCG");
            });
            // A skipped ad or a missing ad uses up the continue and moves the screen to its
            // post-continue layout, running again and showing the game-over ad.
            cbi.Add(CallBackManager.ADResult.不发奖励, () =>
            {
                enabled = true;
                GameControl2.Instance.revived = true;
                Refresh();
                NormetiaAbtConfig<InsertAbt>.Get("game_over").CheckAndShow();
            });
            cbi.Add(CallBackManager.ADResult.没有广告, () =>
            {
                // Same as the skip handler, plus a message.
                enabled = true;
                GameControl2.Instance.revived = true;
                Refresh();
                NormetiaAbtConfig<InsertAbt>.Get("game_over").CheckAndShow();
                TJSDK.ShowMessage("No ADS!");
            });
            TJSDK.ShowIncentivized(cbi, "game_continue");

            TJSDK.GAEvent("PTMS_FHDJ");
        }
        TJNormetiaAnalysis.Log("T0Q", "continue_icon");
    }

    public void UnlockAll()
    {
        // The success result has two handlers: one unlocks every theme, refreshes product items,
        // hides the button and logs; the other calls ProtectImage.Sub.
        CallBackInfo cbi = new CallBackInfo();
        cbi.Add(CallBackManager.PayResult.成功, () =>
        {
            GameData.ThemeUnlockAll();
            SettlementViewProductItem.RefreshAll();
            unlockAllGO.SetActive(false);
            TJNormetiaAnalysis.Log("T0E", "T:0`S:settlement`I:unlockall_pay`M:5.99`C:"+GameData.Coin);
        });
        cbi.Add(CallBackManager.PayResult.成功, () =>
        {
            ProtectImage.Sub();
        });
        cbi.Add(CallBackManager.PayResult.失败, () =>
        {
            ProtectImage.Sub();            
        });
        cbi.Add(CallBackManager.PayResult.错误, () =>
        {
            ProtectImage.Sub();            
        });
        // ProtectImage.Add runs before the purchase starts, and each of the three registered
        // results has a handler that calls ProtectImage.Sub.
        ProtectImage.Add(true);

        TJIAP.Purchase(TJIAP.PurchaseType.全部解锁, cbi);
        TJNormetiaAnalysis.Log("T0D", "T:0`S:settlement`I:unlockall_pay");
        TJNormetiaAnalysis.Log("T0Q", "unlock_skin");
    }
}
