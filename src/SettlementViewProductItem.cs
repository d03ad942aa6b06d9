using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// A skin page of the round-over screen. Page n (its place under MyScrollView) is the skin of
/// ThemeList bit 17 - n for 380 - 20n coins, the price GameSettlementView2.Update shows.
/// </summary>
public class SettlementViewProductItem : MonoBehaviour {
    public Image iconImage;
    public GameObject buyGO;
    public GameObject ownedGO;

    static List<SettlementViewProductItem> items = new List<SettlementViewProductItem>();

    int bit;
    int price;

    void Awake()
    {
        int n = transform.GetSiblingIndex();
        bit = 17 - n;
        price = 380 - 20 * n;
        items.Add(this);
    }

    void OnDestroy()
    {
        items.Remove(this);
    }

    void Start()
    {
        // Same sprite as the shop's entry, e.g. bit 17 loads "Ballz/skin/18".
        iconImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + (bit + 1));
    }

    // Every frame, so a skin bought in the shop opened over this screen shows as owned on return.
    void Update()
    {
        Refresh();
    }

    public static void RefreshAll()
    {
        foreach (SettlementViewProductItem item in items)
        {
            item.Refresh();
        }
    }

    void Refresh()
    {
        bool owned = (GameData.ThemeList & (1 << bit)) > 0;
        buyGO.SetActive(!owned);
        ownedGO.SetActive(owned);
    }

    public void Buy()
    {
        // An owned skin is only selected; an unowned one costs price when the coins are enough.
        if ((GameData.ThemeList & (1 << bit)) < 1)
        {
            if (GameData.Coin < price)
            {
                View<GameSettlementView2>.Current.DoCoin();
                SoundManager.Play(SoundManager.SoundType.getItem);
                return;
            }
            GameData.Coin -= price;
            GameData.ThemeList |= 1 << bit;
            SoundManager.Play(SoundManager.SoundType.color_coins);
        }
        GameData.SelectTheme = 1 << bit;
        RefreshAll();
    }
}
