// Stand-in for the TalkingData account API (TDGAAccount): the call is printed.
using UnityEngine;

public static class TDGAAccount
{
    public static void SetAccount(string accountId)
    {
        Debug.Log("[TDGAAccount] SetAccount account=" + accountId);
    }
}
