/*
 * Opens the shop behind a fade transition, by switching the canvas view from the main menu or
 * otherwise through ShopView.GetInstance, then logs two analytics events.
 */
using UnityEngine;
using DG.Tweening;

public class AddCoinButton : MonoBehaviour {
	public void OnClick(){
        if (MyCanvas.Main.CurrentView is MainMenuView)
        {
            ViewTransition.Fade(() => MyCanvas.Main.IntoView(View<ShopView>.Info));
        }
        else
        {
            ViewTransition.Fade(() => View<ShopView>.GetInstance());
        }
        TJNormetiaAnalysis.Log("T0C", "T:0`S:coins_shop");
        TJNormetiaAnalysis.Log("T0Q", "coins_shop");
    } 
	

}
