using Android.Gms.Ads;
using Android.Util;

namespace Quavivel.AlphabetMatch.Helpers
{
    /// <summary>
    /// Logs a banner that failed to load.
    /// </summary>
    class AdListenerHelper : AdListener
    {
        public override void OnAdFailedToLoad(int errorCode)
        {
            Log.Warn("AlphabetMatch", "Ad failed to load, error code " + errorCode);
            base.OnAdFailedToLoad(errorCode);
        }
    }
}
