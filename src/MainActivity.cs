/*
 * Shows the menu: OnCreate loads the settings through GameDataVM, and the three buttons open a new
 * game, open the best scores, or mark and save a review before opening the app's store page.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Quavivel.AlphabetMatch.Helpers;
using Quavivel.AlphabetMatch.ViewModel;
using System;

namespace Quavivel.AlphabetMatch
{
    /// <summary>
    /// The menu: a new game with the saved selection, the best scores, and a store review.
    /// </summary>
    [Activity(Label = "Alphabet Match Plus")]
    class MainActivity : Activity
    {
        GameDataVM _vmGameData;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MainLayout);

            _vmGameData = new GameDataVM();
            _vmGameData.LoadSettingsAsync();

            FindViewById<Button>(Resource.Id.MainNewGameButton).Click += OnNewGameClick;
            FindViewById<Button>(Resource.Id.MainScoresButton).Click += OnScoresClick;
            FindViewById<Button>(Resource.Id.MainReviewButton).Click += OnReviewClick;
        }

        private void OnNewGameClick(object sender, EventArgs e)
        {
            // The menu is not finished, so it stays beneath the screens it opens, and back returns
            // to it.
            StartActivity(new Intent(this, typeof(GameActivity)));
        }

        private void OnScoresClick(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(ScoresActivity)));
        }

        private void OnReviewClick(object sender, EventArgs e)
        {
            _vmGameData.ReviewClicked();
            // Saved before the store page opens and this activity is paused.
            _vmGameData.SaveSettingsAsync();
            MarketHelper.NavigateToReview(this);
        }
    }
}
