/*
 * HUD for the mode MainMenuView.Mode1 opens. Update copies coins, best score, pass row and score
 * into labels every frame. RewardButton passes the chosen prop to
 * GameControl2.Instance.ADRewardProp. ShowRewardButton picks which of four reward buttons to show
 * from GameControl2 counters and rewarded-ad readiness, then fades the panel in with an endless
 * pulse. HideRewardButton fades the panel out or hides one button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Polymer;

public class GameView2 : View<GameView2> {
    public Text coinText;
    public Text passCountText;
    public Text bestScoreText;
    public Text scoreText;

    public CanvasGroup adRewardCG;
    public GameObject adRewardGO0;
    public GameObject adRewardGO1;
    public GameObject adRewardGO2;
    public GameObject adRewardGO3;
    public Image adRewardCornerImage1;
    public Image adRewardCornerImage2;
    public Image adRewardCornerImage3;
    /// <summary>
    /// Kept so each ShowRewardButton kills the previous pulse before starting a new one.
    /// </summary>
    private Sequence scaleSequence;

    void OnDestroy()
    {
        base.OnDestroy();
    }

    void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    void Update()
    {
        coinText.text = GameData.Coin.ToString();
        bestScoreText.text = GameData.MaxScore.ToString();
        passCountText.text = GameControl2.Instance.passRow.ToString();
        scoreText.text = GameControl2.Instance.score.ToString();
    }

    public void Pause()
    {
        View<GamePauseView2>.GetInstance();
        TJNormetiaAnalysis.Log("T0Q", "pause_icon");
    }

    public void RewardButton(int type)
    {
        GameControl2.Instance.ADRewardProp(type);
        TJNormetiaAnalysis.Log("T0Q", "control_tool");
    }

    public void ShowRewardButton()
    {
        // All four buttons are hidden first, so only those chosen below end up visible.
        adRewardGO0.SetActive(false);
        adRewardGO1.SetActive(false);
        adRewardGO2.SetActive(false);
        adRewardGO3.SetActive(false);
        // rewardUseCount is read as a bit mask: bit 0 shows GO1, bit 1 GO2, bit 2 GO3. For
        // example, 5 shows GO1 and GO3, and all corners get the same sprite.
        if (GameControl2.Instance.rewardUseCount > 0)
        {
            if ((GameControl2.Instance.rewardUseCount & 0x01) > 0)
            {
                adRewardGO1.SetActive(true);
            }
            if ((GameControl2.Instance.rewardUseCount & 0x02) > 0)
            {
                adRewardGO2.SetActive(true);
            }
            if ((GameControl2.Instance.rewardUseCount & 0x04) > 0)
            {
                adRewardGO3.SetActive(true);
            }
            adRewardCornerImage1.sprite = SpriteManager.Load("Ballz/1_0001_角标");
            adRewardCornerImage2.sprite = SpriteManager.Load("Ballz/1_0001_角标");
            adRewardCornerImage3.sprite = SpriteManager.Load("Ballz/1_0001_角标");
        }
        else
        {
            // The counter rises on every call that reaches this branch, before any check, so the
            // first two such calls return early. It is not reset in this method.
            GameControl2.Instance.adRewardCD++;

            if (GameControl2.Instance.adRewardCD < 3)
                return;

            // No button once adRewardCount reaches 3, or while BoxHeightDelta is below 4.
            if (GameControl2.Instance.adRewardCount >= 3)
                return;

            if (GameControl2.Instance.BoxHeightDelta < 4)
                return;

            // With no rewarded ad ready, count 1 returns, and count 0 returns unless NoAds is set,
            // so only count 2 goes on.
            if (!PolyADSDK.isRewardReady())
            {
                if (GameControl2.Instance.adRewardCount == 1)
                {
                    return;
                }
                if (GameControl2.Instance.adRewardCount == 0 && !GameData.NoAds)
                {
                    return;
                }
            }
            // Count 0 picks corners by NoAds and count 1 uses the other sprite. Any other count,
            // which here can only be 2, shows GO0 and leaves the corners as they were.
            switch (GameControl2.Instance.adRewardCount)
            {
                case 0:
                    if (GameData.NoAds)
                    {
                        adRewardCornerImage1.sprite = SpriteManager.Load("Ballz/1_0001_角标");
                        adRewardCornerImage2.sprite = SpriteManager.Load("Ballz/1_0001_角标");
                        adRewardCornerImage3.sprite = SpriteManager.Load("Ballz/1_0001_角标");
                    }
                    else
                    {
                        adRewardCornerImage1.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
                        adRewardCornerImage2.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
                        adRewardCornerImage3.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
                    }
                    break;
                case 1:
                    adRewardCornerImage1.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
                    adRewardCornerImage2.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
                    adRewardCornerImage3.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
                    break;
                default:
                    adRewardGO0.SetActive(true);
                    break;
            }
            // Without GO0, Random.Range(0, 3) gives 0, 1 or 2 (the int max is exclusive). The
            // value is stored in adRewardType and shows GO1, GO2 or GO3.
            if (!adRewardGO0.activeSelf)
            {
                GameControl2.Instance.adRewardType = UnityEngine.Random.Range(0, 3);
                switch (GameControl2.Instance.adRewardType)
                {
                    case 0:
                        adRewardGO1.SetActive(true);
                        break;
                    case 1:
                        adRewardGO2.SetActive(true);
                        break;
                    case 2:
                        adRewardGO3.SetActive(true);
                        break;
                }
            }
        }

        // Reached from the bit-mask path and from a passed gate; the early returns above skip the
        // fade-in entirely.
        if (null != scaleSequence)
        {
            scaleSequence.Kill();
        }
        adRewardCG.DOFade(1, 0.9f);
        adRewardCG.blocksRaycasts = true;
        adRewardCG.transform.localScale = Vector3.one;
        // Pulses 1 to 1.2 and back over 1.8 s, looping until the next call kills it.
        scaleSequence = DOTween.Sequence().Append(adRewardCG.transform.DOScale(Vector3.one * 1.2f, 0.9f)).Append(adRewardCG.transform.DOScale(Vector3.one, 0.9f)).SetLoops(-1);
    }

    public void HideRewardButton(int id = -1)
    {
        // A negative id fades the whole panel out and stops it taking clicks. Ids 0, 1 and 2 hide
        // GO1, GO2 and GO3, one higher than the id, leaving GO0. Other ids change nothing.
        if (id < 0)
        {
            adRewardCG.DOFade(0, 0.9f);
            adRewardCG.blocksRaycasts = false;
        }
        else
        {
            switch (id)
            {
                case 0:
                    adRewardGO1.SetActive(false);
                    break;
                case 1:
                    adRewardGO2.SetActive(false);
                    break;
                case 2:
                    adRewardGO3.SetActive(false);
                    break;
            }
        }
    }
}
