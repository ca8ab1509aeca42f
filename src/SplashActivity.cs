/*
 * The launcher activity. It initializes the mobile ads SDK, creates media players for the
 * card-turn and card-place sounds, and starts MainActivity at once. Because it is marked
 * NoHistory, it leaves the back stack, and OnPause releases both players and stops the timer when
 * it goes to the background.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Ads;
using System.Timers;


namespace Quavivel.AlphabetMatch
{
    [Activity(Label = "Alphabet Match Plus", MainLauncher = true, Icon = "@drawable/Logo150", Theme = "@style/AlphabetMatchLaunchTheme", NoHistory = true)]
    public class SplashActivity : Activity
    {
        System.Timers.Timer _timer;
        MediaPlayer _cardTurn;
        MediaPlayer _cardMatch;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Initializes the ads SDK once at launch, before any screen that loads an ad.
            MobileAds.Initialize(Android.App.Application.Context);

            _timer = new Timer();
            _timer.Interval = 1000;
            _timer.Enabled = true;
            _timer.Start();

            // preload media players
            _cardTurn = MediaPlayer.Create(this, Resource.Raw.Turn_Card);
            _cardMatch = MediaPlayer.Create(this, Resource.Raw.Card_Place);

            // MainActivity starts right away, with no wait for the timer.
            Intent intent = new Intent(Android.App.Application.Context, typeof(MainActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Each player is released here, when the activity goes to the background, because nothing
        /// else in this activity releases them.
        /// </summary>
        protected override void OnPause()
        {
            if (_cardTurn != null)
            {
                _cardTurn.Release();
            }
            if (_cardMatch != null)
            {
                _cardMatch.Release();
            }

            if (_timer != null)
            {
                _timer.Enabled = false;
                _timer.Stop();
            }
            base.OnPause();
        }
    }
}
