using Android.App;
using Android.Content;

namespace Quavivel.AlphabetMatch.Helpers
{
    static class MarketHelper
    {
        /// <summary>
        /// Opens the app's page in the store.
        /// </summary>
        internal static void NavigateToReview(Activity activity)
        {
            var uri = Android.Net.Uri.Parse("market://details?id=" + activity.PackageName);
            activity.StartActivity(new Intent(Intent.ActionView, uri));
        }
    }
}
