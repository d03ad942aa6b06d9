/// <summary>
/// Turns an int into a bool: any nonzero value is true.
/// </summary>
public static class MyTool
{
    public static bool ToBool(int i)
    {
        return i != 0;
    }
}
