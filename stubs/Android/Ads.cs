// Stand-in for Google Mobile Ads (Xamarin.GooglePlayServices.Ads): there is no ad network here, so a
// banner stays a blank placeholder and its listener hears that the load failed.
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context) => Host.Event("ads initialised");
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdListener
    {
        public virtual void OnAdFailedToLoad(int errorCode) { }
    }

    public class AdView(Context context) : View(context)
    {
        /// <summary>AdRequest.ERROR_CODE_NETWORK_ERROR</summary>
        private const int NetworkError = 2;

        public AdListener AdListener { get; set; }

        /// <summary>Fails after the current handler, as a load that finds no network.</summary>
        public void LoadAd(AdRequest request) => Host.Post(() => AdListener?.OnAdFailedToLoad(NetworkError));
        public void Pause() { }
        public void Resume() { }
        public void Destroy() { }
    }
}
