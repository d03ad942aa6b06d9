/*
 * Shop entry for a coin pack: id picks price, coin amount and labels in Start, and OnClick starts
 * the matching in-app purchase. A successful purchase adds the coins, refreshes the open shop and
 * logs analytics. Success, failure and error each call ProtectImage.Sub, matching the
 * ProtectImage.Add made just before the purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopProductItem : MonoBehaviour {
    public int id; //1为200金币，2为500金币，3为1200金币
    public Text numText;
    public Text priceText;

    float price;
    string productName = string.Empty;
    int gold;
    // Use this for initialization
    void Start () {
        // An id outside 1 to 3 leaves price at 0 and numText untouched, while priceText still
        // shows 0.
        switch(id)
        {
            case 1:
                price = 0.99f;
                gold = 200;
                productName = "200金币";
                numText.text = "+200";
                break;
            case 2:
                price = 1.99f;
                gold = 500;
                productName = "500金币";
                numText.text = "+500";
                break;
            case 3:
                price = 2.99f;
                gold = 1200;
                productName = "1200金币";
                numText.text = "+1200";
                break;
        }
        // The pattern is looked up through LanguageManager.Get, then price fills its placeholder.
        priceText.text = string.Format(LanguageManager.Get("FOR ${0}"), price);
    }

    public void OnClick()
    {
        CallBackInfo callBackInfo = new CallBackInfo();

        callBackInfo.Add(CallBackManager.PayResult.成功, () =>
        {
            // The shop view is refreshed and the sound played only when a shop view is open.
            GameData.Coin += gold;
            if (View<ShopView>.Current != null)
            {
                View<ShopView>.Current.Refresh();
                SoundManager.Play(SoundManager.SoundType.color_coins);
            }

            switch (id)
            {
                case 1:
                    // Coin was already raised, so Coin minus gold is the balance before purchase,
                    // e.g. 300 after a 200 pack logs 100.
                    TJNormetiaAnalysis.Log("T0E", "T:0`S:shop`I:200coins_pay`M:0.99`C:" + (GameData.Coin - gold));
                    break;
                case 2:
                    TJNormetiaAnalysis.Log("T0E", "T:0`S:shop`I:500coins_pay`M:1.99`C:" + (GameData.Coin - gold));
                    break;
                case 3:
                    TJNormetiaAnalysis.Log("T0E", "T:0`S:shop`I:1200coins_pay`M:2.99`C:" + (GameData.Coin - gold));
                    break;
            }

            TJNormetiaAnalysis.Log("T0R", "T:0`E:pay_coins`C:" + (GameData.Coin - gold) + "`A:" + GameData.Coin + "`O:0");
        });

        // A separate success handler releases the protection taken before the purchase.
        callBackInfo.Add(CallBackManager.PayResult.成功, () =>
        {
            ProtectImage.Sub();
        });

        callBackInfo.Add(CallBackManager.PayResult.失败, () =>
        {
            ProtectImage.Sub();
        });
        callBackInfo.Add(CallBackManager.PayResult.错误, () =>
        {
            ProtectImage.Sub();
        });


        // ProtectImage.Add runs before Purchase so a result handler's Sub has a matching Add; an
        // id outside 1 to 3 starts no purchase and adds nothing.
        switch (id)
        {
            case 1:
                ProtectImage.Add(true);
                TJIAP.Purchase(TJIAP.PurchaseType._200金币, callBackInfo);
                TJNormetiaAnalysis.Log("T0D", "T:0`S:shop`I:200coins_pay");
                break;
            case 2:
                
                ProtectImage.Add(true);
                TJIAP.Purchase(TJIAP.PurchaseType._500金币, callBackInfo);
                TJNormetiaAnalysis.Log("T0D", "T:0`S:shop`I:500coins_pay");
                break;
            case 3:
                
                ProtectImage.Add(true);
                TJIAP.Purchase(TJIAP.PurchaseType._1200金币, callBackInfo);
                TJNormetiaAnalysis.Log("T0D", "T:0`S:shop`I:1200coins_pay");
                break;
        }
    }

}
