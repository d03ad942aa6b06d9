/// <summary>
/// Banner places: "game_menu" is the bottom banner, "game_main" the top one.
/// </summary>
public class BannerAbt : NormetiaAbtConfig<BannerAbt>
{
    public void CheckAndShow()
    {
        switch (placeId)
        {
            case "game_menu":
                TJSDK.ShowBanner1(true);
                break;
            case "game_main":
                TJSDK.ShowBanner2(true);
                break;
        }
    }

    public static void Close()
    {
        TJSDK.ShowBanner1(false);
        TJSDK.ShowBanner2(false);
    }
}
