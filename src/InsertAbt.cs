/// <summary>
/// Interstitial places.
/// </summary>
public class InsertAbt : NormetiaAbtConfig<InsertAbt>
{
    public void CheckAndShow()
    {
        TJSDK.ShowInterstitial(null, placeId);
    }
}
