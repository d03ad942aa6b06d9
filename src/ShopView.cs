using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The shop: coin count, the ball skins (ShopThemeItem) and the coin packs (ShopProductItem). Its
/// back button is BaseView.ReturnLastView, back to the menu or view it was opened from.
/// </summary>
public class ShopView : View<ShopView> {
    public Text coinText;

    void Start()
    {
        base.Start();
        // ShopThemeItem.Buy reads the price that Refresh sets.
        Refresh();
    }

    public override void Refresh()
    {
        base.Refresh();
        coinText.text = GameData.Coin.ToString();
        foreach (ShopThemeItem item in GetComponentsInChildren<ShopThemeItem>(true))
        {
            item.Refresh();
        }
    }

    public void DoCoin()
    {
        // Not enough coins: the coin label flashes red, as on the round-over screen.
        coinText.DOKill();
        coinText.color = Color.red;
        coinText.DOColor(Color.white, 0.9f);
    }
}
