// Stand-in for the Polymer ads SDK (Polymer.PolyADSDK): a reward ad is always ready.
namespace Polymer
{
    public static class PolyADSDK
    {
        public static bool isRewardReady()
        {
            return true;
        }
    }
}
