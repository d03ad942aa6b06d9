// The main menu and its screens, the shop, the consent dialog and the sound switch.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from the base constructor's fresh boot, so the main menu is current on empty
/// data. A host command that finds no target fails the test at its end, so every click below also
/// proves its view or object is on screen.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void HowToPlayOpensAndComesBack()
    {
        Do("click MainMenuView.HowToPlay", "wait 1");
        Assert.IsType<HowToPlayView>(Current);
        Do("click HowToPlayView.ReturnLastView", "wait 1");
        Assert.IsType<MainMenuView>(Current);
    }

    [Fact]
    public void AdBallDialogNoClosesToTheMenu()
    {
        var menu = View<MainMenuView>.Current;
        // The trailing 2 is the argument passed with the click, and the test expects it to pick
        // the Power ball.
        Do("click MainMenuView.Ad2Ball 2");
        Assert.Equal(Ball.BallType.Power, View<ConfirmAd2BallView>.Current.ballType);
        Do("click ConfirmAd2BallView.No");
        // No must leave the same menu instance current, not a new one, and no confirm view may
        // remain.
        Assert.Same(menu, Current);
        Assert.True(View<ConfirmAd2BallView>.Current == null);
    }

    [Fact]
    public void ShopOpensAndComesBack()
    {
        Do("click MainMenuView.Shop", "wait 1");
        Assert.IsType<ShopView>(Current);
        Do("click ShopView.ReturnLastView", "wait 1");
        Assert.IsType<MainMenuView>(Current);
    }

    [Fact]
    public void ShopBuysSelectsAndRefusesShortCoins()
    {
        // Worked numbers: 120 coins less 70 shows ball1 costs 50. Buying it adds bit 1, so
        // ThemeList goes from 1 to 3, and it selects bit 1, so SelectTheme becomes 2.
        Boot(() => GameData.Coin = 120);
        Do("click MainMenuView.Shop", "wait 1", "click ball1.Buy");
        Assert.Equal(70, GameData.Coin);
        Assert.Equal(3, GameData.ThemeList);
        Assert.Equal(2, GameData.SelectTheme);
        // At 70 coins ball3 is refused: coins and owned bits stay, and the coin text's green
        // channel falls under 0.1.
        Do("click ball3.Buy");
        Assert.Equal(70, GameData.Coin);
        Assert.Equal(3, GameData.ThemeList);
        Assert.True(View<ShopView>.Current.coinText.color.g < 0.1f);
        // ball0 is owned, so selecting it sets bit 0 (1). ball5 is not owned, so its Select leaves
        // the selection at 1.
        Do("click ball0.Select", "click ball5.Select");
        Assert.Equal(1, GameData.SelectTheme);
        // Billing answers unpaid from Boot, so coins stay at 70 and no ProtectImage clone is left
        // on screen.
        Do("click coins200.OnClick");
        Assert.Equal(70, GameData.Coin);
        Assert.False(GameObject.Find("ProtectImage(Clone)"));
    }

    [Fact]
    public void ConsentDialogSavesTheAnswerAndCanStayHidden()
    {
        Do("wait 0.1");
        Assert.True(Find<GDPRDialog>().androidView.activeSelf);
        var rows = All<PermissionRow>().Where(r => r.gameObject.activeInHierarchy).Select(r => r.title.text);
        Assert.Equal(new[] { "Network", "Device ID", "Storage" }, rows);
        // Yes stores the answer as the text "True" and removes the dialog.
        Do("click GDPRDialog.Yes");
        Assert.Equal("True", PlayerPrefs.GetString("GDPRDialog.Result"));
        Assert.Null(Find<GDPRDialog>());
        Restart();
        // This No click only finds its target because the dialog came back after Yes. With the
        // toggle on, the next start shows no dialog.
        Do("click dontShowToggle.isOn True", "click GDPRDialog.No");
        Assert.Equal("False", PlayerPrefs.GetString("GDPRDialog.Result"));
        Restart();
        Assert.Null(Find<GDPRDialog>());
    }

    [Fact]
    public void SoundSwitchMutesAndRestoresTheMusic()
    {
        // The looping source is taken as the music. Volumes are compared to three decimals.
        var bgm = Find<SoundManager>().gameObject.GetComponents<AudioSource>().Single(a => a.loop);
        Assert.Equal(0.8f, bgm.volume, 3);
        Do("click SoundSwitchButton.OnClick");
        Assert.False(SoundManager.SoundState);
        Assert.Equal(0, bgm.volume);
        Do("click SoundSwitchButton.OnClick");
        Assert.Equal(0.8f, bgm.volume, 3);
    }
}
