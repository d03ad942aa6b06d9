// Stand-in for the TJAppsFlyer attribution plug-in: the call is printed.
using UnityEngine;

public static class TJAppsFlyer
{
    public static void PurchaseEvent(string pid, float price)
    {
        Debug.Log("[TJAppsFlyer] PurchaseEvent pid=" + pid + " price=" + price);
    }
}
