/// <summary>
/// An ad place: Get(placeId) gives the config of that place, whose CheckAndShow shows its ad.
/// </summary>
public class NormetiaAbtConfig<T> where T : NormetiaAbtConfig<T>, new()
{
    public string placeId;

    public static T Get(string placeId)
    {
        T config = new T();
        config.placeId = placeId;
        return config;
    }
}
