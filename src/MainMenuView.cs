/*
 * Main menu. Start fills the sound icon, best score and coin labels, starts an endless ball
 * animation and asks the banner config to show a banner, which OnDestroy closes. The mode, shop
 * and how-to-play buttons switch views inside a ViewTransition.Fade callback and log an analytics
 * event. Ad2Ball opens a confirmation view and sets its ball type from a button index.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MainMenuView : View<MainMenuView> {
    public Image soundImage;
    public CanvasGroup tapInfo;

    public GameObject rewardGO;
    public GameObject ballGO;
    public GameObject titleGO;
    public GameObject mode1GO;

    public Text bestRound;
    public Text coinText;
    void OnDestroy()
    {
        base.OnDestroy();

        BannerAbt.Close();
    }

    void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
        Refresh();
        // The ball moves to local y 75 in 0.2 s, then to 215 in 0.45 s while mode1GO gets a small
        // inward punch. OnComplete restores scale 1, and the whole sequence repeats forever; it is
        // not stored, so nothing here kills it.
        DOTween.Sequence().Append(ballGO.transform.DOLocalMoveY(75, 0.2f)).Append(ballGO.transform.DOLocalMoveY(215, 0.45f)).Join(mode1GO.transform.DOPunchScale(Vector3.one * -0.02f, 0.1f, 10, 1f).OnComplete(() =>
        {
            mode1GO.transform.localScale = Vector3.one;
        })).SetLoops(-1);
        NormetiaAbtConfig<BannerAbt>.Get("game_menu").CheckAndShow();
    }

    // Update is called once per frame
    void Update()
    {
        // Unity reports the Android back key as Escape, so back quits the app from this menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        // The sound image is visible only while SoundState is true.
        if (SoundManager.SoundState)
        {
            soundImage.gameObject.SetActive(true);
        }
        else
        {
            soundImage.gameObject.SetActive(false);
        }

        bestRound.text = GameData.MaxScore.ToString();
        coinText.text = GameData.Coin.ToString();
    }
    public void StartGame()
    {
    }

    public void Mode1()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.IntoView(View<GameView2>.Info);
        });
        TJNormetiaAnalysis.Log("T06", "home_normal");
    }

    public void Mode2()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.IntoView(View<GameView>.Info);
        });
    }

    public void Ad2Ball(int bt)
    {
        View<ConfirmAd2BallView>.GetInstance();
        // Button index 0 to 5 maps to SlowZone, Missile, Power, Enlarge, BottomWall and
        // FloatBoard; for example, 2 gives Power. Other indices leave ballType unchanged.
        switch(bt)
        {
            case 0:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.SlowZone;
                break;
            case 1:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.Missile;
                break;
            case 2:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.Power;
                break;
            case 3:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.Enlarge;
                break;
            case 4:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.BottomWall;
                break;
            case 5:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.FloatBoard;
                break;
        }
    }

    public void Shop()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.IntoView(View<ShopView>.Info);
        });
        TJNormetiaAnalysis.Log("T06", "home_shop");
        TJNormetiaAnalysis.Log("T0C", "T:0`S:home_shop");
    }

    public void GameCenter()
    {
        TJSDK.ShowLeaderboard();
        TJSDK.GAEvent("ZJM_PHB");
        TJNormetiaAnalysis.Log("T06", "home_leaderboard");
    }
    public void Share()
    {
    }

    public void Comment()
    {
    }

    public void Sound()
    {
    }

    public void HowToPlay()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.IntoView(View<HowToPlayView>.Info);
        });
        TJNormetiaAnalysis.Log("T06", "home_i");
    }

    public void ADReward()
    {
    }
}
