/*
 * Shop tile for a ball theme. Ownership and selection live in GameData bit masks: bit n of
 * ThemeList marks theme n as bought, and SelectTheme holds the single bit of the chosen theme.
 * Refresh sets the icon, price, buy-or-select state and highlight from those masks; Buy spends
 * coins, sets the owned bit and selects, while Select only changes the choice for owned themes or
 * the random entry. Both then refresh the whole shop view.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopThemeItem : MonoBehaviour
{
    public enum ShopThemeType
    {
        ball0,
        ball1,
        ball2,
        ball3,
        ball4,
        ball5,
        ball6,
        ball7,
        ball8,
        ball9,
        ball10,
        ball11,
        ball12,
        ball13,
        ball14,
        ball15,
        ball16,
        ball17,
        random
    }
    public ShopThemeType shopThemeType;
    public Image iconImage;
    public Image selectBGImage;
    public Image icon2Image;

    public GameObject buyGO;
    public GameObject selectGO;
    public Text priceText;


    /// <summary>
    /// Set only by Refresh, so Buy compares coins against whatever the last Refresh chose.
    /// </summary>
    int price;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Refresh()
    {
        // Values 1 to 5 tint the icon with the theme colour and cost 50 to 140; 6 to 17 load the
        // skin sprite numbered one above the value and cost 160 to 380 in steps of 20. ball0 and
        // random match no case, so price keeps its last value, 0 until set, and the icon is left
        // as it is.
        switch ((int)shopThemeType)
        {
            case 1:
                iconImage.color = GameData.GetThemeColor((int)shopThemeType);
                price = 50;
                break;
            case 2:
                iconImage.color = GameData.GetThemeColor((int)shopThemeType);
                price = 75;
                break;
            case 3:
                iconImage.color = GameData.GetThemeColor((int)shopThemeType);
                price = 100;
                break;
            case 4:
                iconImage.color = GameData.GetThemeColor((int)shopThemeType);
                price = 120;
                break;
            case 5:
                iconImage.color = GameData.GetThemeColor((int)shopThemeType);
                price = 140;
                break;
            case 6:
                // e.g. ball6 loads Ballz/skin/7.
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 160;
                break;
            case 7:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 180;
                break;
            case 8:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 200;
                break;
            case 9:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 220;
                break;
            case 10:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 240;
                break;
            case 11:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 260;
                break;
            case 12:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 280;
                break;
            case 13:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 300;
                break;
            case 14:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 320;
                break;
            case 15:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 340;
                break;
            case 16:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 360;
                break;
            case 17:
                iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + ((int)shopThemeType + 1));
                price = 380;
                break;
        }

        priceText.text = price.ToString();

        // The second icon mirrors whatever colour and sprite the first one now has.
        icon2Image.color = iconImage.color;
        icon2Image.overrideSprite = iconImage.overrideSprite;

        // random skips the owned check, leaving buyGO and selectGO as they are.
        if (shopThemeType != ShopThemeType.random)
        {
            // e.g. ball3 tests bit 3, value 8, of ThemeList.
            if ((GameData.ThemeList & (1 << (int)shopThemeType)) > 0)
            {
                buyGO.SetActive(false);
                selectGO.SetActive(true);
            }
            else
            {
                buyGO.SetActive(true);
                selectGO.SetActive(false);
            }
        }
        // The highlight sprite depends on SelectTheme equalling exactly this tile's bit; random
        // uses bit 18.
        if (GameData.SelectTheme == (1 << (int)shopThemeType))
        {
            selectBGImage.overrideSprite = SpriteManager.Load("Ballz/07");
        }
        else
        {
            selectBGImage.overrideSprite = SpriteManager.Load("Ballz/08");
        }
    }

    public void Buy()
    {
        // Too few coins calls DoCoin on the open shop and plays a sound instead of buying.
        if (GameData.Coin < price)
        {
            View<ShopView>.Current.DoCoin();
            SoundManager.Play(SoundManager.SoundType.getItem);
        }
        else
        {
            GameData.Coin -= price;
            // Setting hasBuy first lets Select pass its ownership check.
            hasBuy = true;
            Select();
            View<ShopView>.Current.Refresh();
            SoundManager.Play(SoundManager.SoundType.color_coins);
            TJSDK.GAEvent("GMPF");

            // The logged skin name is the enum value one above this tile's, e.g. ball3 logs
            // ball_ball4 and ball17 logs ball_random.
            TJNormetiaAnalysis.Log("T0H", "T:0`E:unlock_skin`C:0`A:1`O:0`I:ball_" + ((ShopThemeType)((int)shopThemeType + 1)));
            // Coin was already lowered, so Coin plus price is the balance before buying.
            TJNormetiaAnalysis.Log("T0R", "T:0`E:coins_down`C:" + (GameData.Coin + price) + "`A:" + GameData.Coin + "`O:1");
        }
    }

    public void Select()
    {
        // An unowned theme other than random leaves the selection unchanged, but the shop still
        // refreshes.
        if (hasBuy || shopThemeType == ShopThemeType.random)
        {
            GameData.SelectTheme = 1 << (int)shopThemeType;
        }
        View<ShopView>.Current.Refresh();
    }

    /// <summary>
    /// Reads and writes only this theme's bit in ThemeList: true ORs it in, false clears it.
    /// </summary>
    public bool hasBuy
    {
        get
        {
            return (GameData.ThemeList & (1 << (int)shopThemeType)) > 0;
        }
        set
        {
            if (value)
            {
                GameData.ThemeList |= 1 << (int)shopThemeType;
            }
            else
            {
                // The inverted mask keeps every other owned bit.
                GameData.ThemeList &= ~(1 << (int)shopThemeType);

            }
        }
    }

}
