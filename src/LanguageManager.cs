/// <summary>
/// The key is the English text, the only language.
/// </summary>
public static class LanguageManager
{
    public static string Get(string key)
    {
        return key;
    }
}
