/*
 * Shows the best scores for one game type and level, which the user picks by swiping two view
 * flippers. Two view models share the work: BestScoresVM holds the score list shown in the
 * ListView, and GameDataVM tracks the selected indices that are saved when a new game starts. Each
 * swipe moves the flipper, moves GameDataVM, copies its index into BestScoresVM (which reloads the
 * scores), and attaches a new adapter. The activity also manages the banner ad's lifecycle and may
 * show a dialog asking for a review.
 */
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Quavivel.AlphabetMatch.DataAccess;
using Quavivel.AlphabetMatch.Model;
using Quavivel.AlphabetMatch.ViewModel;
using System;
using Android.Views.InputMethods;
using Quavivel.AlphabetMatch.Helpers;

namespace Quavivel.AlphabetMatch
{
    [Activity(Label = "ScoresActivity")]
    class ScoresActivity : Activity, View.IOnTouchListener
    {
        ListView _lvScores;
        AdView _adView;
        Button _btnNewGame;
        Button _btnMenu;
        ViewFlipper _vfType;
        ViewFlipper _vfLevel;
        /// <summary>
        /// The x position at touch-down. Both flippers share it, since a swipe is read from one
        /// Down/Up pair.
        /// </summary>
        float _initialX;
        GameDataVM _vmGameData;
        BestScoresVM _viewModel;
        /// <summary>
        /// Set by either dialog button. It is saved in the instance state so that a recreated
        /// activity does not ask again.
        /// </summary>
        bool _reviewDismissed;

        /// <summary>
        /// Order matters: SetupControls must find the views first, InitViewModel must load
        /// GameSettings before the ad and flipper setup read it, and PopulateScoreList needs the
        /// list that SetIsInitialized filled.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ScoresLayout);

            SetupControls();
            InitViewModel();
            InitializeAds();
            InflateGameTypes();
            InflateLevels();
            PopulateScoreList();

            // This runs only on a fresh start. On recreation, OnRestoreInstanceState first reads
            // the saved dismissal flag and then asks.
            if(savedInstanceState == null)
            {
                AskForReview();
            }
        }

        private void PopulateScoreList()
        {
            // The adapter holds the view model's own list instance, and UpdateScores clears and
            // refills that same list.
            _lvScores.Adapter = new ScoreListAdapter(this, _viewModel.ListOfBestScores);
        }

        private void SetupControls()
        {
            _lvScores = FindViewById<ListView>(Resource.Id.ScoresListView);
            _btnMenu = FindViewById<Button>(Resource.Id.MenuButton);
            _btnNewGame = FindViewById<Button>(Resource.Id.ScoresNewGameButton);
            _vfType = (ViewFlipper)this.FindViewById(Resource.Id.ScoreTypeViewFlipper);
            _vfLevel = (ViewFlipper)this.FindViewById(Resource.Id.ScoreLevelViewFlipper);
            _adView = FindViewById<AdView>(Resource.Id.ScoresAdView);

           _btnMenu.Click += OnMenuClick;
            _btnNewGame.Click += OnNewGameClick;
            _vfType.SetOnTouchListener(this);
            _vfLevel.SetOnTouchListener(this);
        }

        #region AdHandling

        protected override void OnPause()
        {
            if (_adView != null)
            {
                _adView.Pause();
            }
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_adView != null)
            {
                _adView.Resume();
            }
        }

        protected override void OnDestroy()
        {
            if (_adView != null)
            {
                _adView.Destroy();
            }
            base.OnDestroy();
        }
        #endregion

        /// <summary>
        /// On Android this runs only when saved state exists, after OnCreate. That is why
        /// AskForReview is called here instead of in OnCreate for that case.
        /// </summary>
        protected override void OnRestoreInstanceState(Bundle savedState)
        {
            base.OnRestoreInstanceState(savedState);
            if (savedState != null)
            {
                _reviewDismissed = savedState.GetBoolean("ReviewDismissed", false);
            }
            AskForReview();
        }


        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean("ReviewDismissed", _reviewDismissed);
        }

        /// <summary>
        /// Indices are set before SetIsInitialized, so their setters skip UpdateScores, and
        /// SetIsInitialized then loads the scores once. GameDataVM keeps its own copy of the
        /// selections, and that copy is what gets saved.
        /// </summary>
        private void InitViewModel()
        {
            _viewModel = new BestScoresVM();
            _viewModel.Init();
            _viewModel.SelectedGameTypeIndex = _viewModel.GameSettings.SelectedGameTypeIndex;
            _viewModel.SelectedLevelIndex = _viewModel.GameSettings.SelectedLevelIndex;
            _viewModel.SetIsInitialized();
            _vmGameData = new GameDataVM();
            _vmGameData.LoadSettingsAsync();
        }

        /// <summary>
        /// When ads are hidden, the view is set to Gone so it takes up no layout space.
        /// </summary>
        private void InitializeAds()
        {
            if (_viewModel.ShowAds)
            {
                var adRequest = new AdRequest.Builder().Build();
                _adView.LoadAd(adRequest);
                _adView.AdListener = new AdListenerHelper();
                _adView.Visibility = ViewStates.Visible;
            }
            else
            {
                _adView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// One child is added per game type in list order, so a flipper child's index equals the
        /// list index used by SelectedGameTypeIndex.
        /// </summary>
        private void InflateGameTypes()
        {
            foreach (var gameType in _viewModel.GameSettings.ListOfGameTypes)
            {
                var v = LayoutInflater.Inflate(Resource.Layout.GameTypeSelectionItem, null);
                v.FindViewById<ImageView>(Resource.Id.GameTypeImage).SetImageResource(gameType.ImagePath);
                _vfType.AddView(v);
            }
            _vfType.DisplayedChild = _viewModel.GameSettings.SelectedGameTypeIndex;
        }

        /// <summary>
        /// Each level becomes a grid preview sized by that level's columns and rows. As with game
        /// types, the child index equals the level index.
        /// </summary>
        private void InflateLevels()
        {
            foreach (var level in _viewModel.GameSettings.ListOfLevels)
            {
                var v = new GridViewTiles(this);
                v.NumColumns = level.Columns;
                v.DefaultColumns = level.Columns;
                v.DefaultRows = level.Rows;
                v.Adapter = new GridViewTilesAdapter(this, level);
                _vfLevel.AddView(v);
            }
            _vfLevel.DisplayedChild = _viewModel.GameSettings.SelectedLevelIndex;
        }

        /// <summary>
        /// Both buttons set _reviewDismissed. OK also marks the settings as reviewed and saves
        /// them, then opens the store review page.
        /// </summary>
        private void AskForReview()
        {
            if (_reviewDismissed)
            {
                return;
            }
            var displayReview = _viewModel.DisplayReview();
            if (displayReview)
            {
                Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(this);
                builder.SetTitle(Resource.String.Review_Text_1);
                builder.SetMessage(Resource.String.Review_Text_2);
                builder.SetNeutralButton(Android.Resource.String.Ok, new EventHandler<DialogClickEventArgs>((object c, DialogClickEventArgs e) =>
                {
                    _reviewDismissed = true;
                    _viewModel.Reviewed();
                    MarketHelper.NavigateToReview(this);
                }));
                builder.SetNegativeButton(Android.Resource.String.Cancel, new EventHandler<DialogClickEventArgs>((object c, DialogClickEventArgs e) =>
                {
                    _reviewDismissed = true;
                }));
                builder.Show();
            }
        }
        /// <summary>
        /// The current selections are written into the settings and saved before GameActivity
        /// starts. SaveSettingsAsync does not wait for the save to finish. Finish removes this
        /// screen from the back stack.
        /// </summary>
        private void OnNewGameClick(object sender, EventArgs e)
        {
            _vmGameData.UpdateSettings();
            _vmGameData.SaveSettingsAsync();
            Intent intent = new Intent(this, typeof(GameActivity));
            StartActivity(intent);
            Finish();
        }

        private void OnMenuClick(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            Finish(); // the back button press doesn't call new activity to open back, so have to close this one
        }

        /// <summary>
        /// Detects a horizontal swipe from one Down/Up pair. Moving the finger right (down at 100,
        /// up at 300) shows the previous item. Anything else, including a tap with no movement,
        /// shows the next. Both ViewFlipper and GameDataVM wrap around at the ends, so their
        /// indices stay in step. Returning true consumes every event so that the Up event reaches
        /// this listener.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            var vf = v as ViewFlipper;
            if (v == null)
            {
                return true;
            }
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    {
                        _initialX = e.GetX();
                        break;
                    }
                case MotionEventActions.Up:
                    {
                        float finalX = e.GetX();
                        if (_initialX < finalX)
                        {
                            ShowPreviousView(vf);
                            // The level flipper is recognised by its Id, and any other view is
                            // handled as the game-type flipper.
                            if (vf.Id == Resource.Id.ScoreLevelViewFlipper)
                            {
                                _vmGameData.MoveToPrevLevel();
                                _viewModel.SelectedLevelIndex = _vmGameData.SelectedLevelIndex;
                            }
                            else
                            {
                                _vmGameData.MoveToPrevGameType();
                                _viewModel.SelectedGameTypeIndex = _vmGameData.SelectedGameTypeIndex;
                            }

                        }
                        else
                        {
                            ShowNextView(vf);
                            if (vf.Id == Resource.Id.ScoreLevelViewFlipper)
                            {
                                _vmGameData.MoveToNextLevel();
                                _viewModel.SelectedLevelIndex = _vmGameData.SelectedLevelIndex;
                            }
                            else
                            {
                                _vmGameData.MoveToNextGameType();
                                _viewModel.SelectedGameTypeIndex = _vmGameData.SelectedGameTypeIndex;
                            }
                        }
                        // A new adapter forces the ListView to redraw with the refilled score
                        // list.
                        _lvScores.Adapter = new ScoreListAdapter(this, _viewModel.ListOfBestScores);
                        break;
                    }
            }
            return true;
        }
        /// <summary>
        /// The new view slides in from the right and the old one leaves to the left.
        /// ShowPreviousView uses the mirror-image animations.
        /// </summary>
        private void ShowNextView(ViewFlipper vf)
        {
            vf.SetInAnimation(this, Resource.Animation.slide_in_right);
            vf.SetOutAnimation(this, Resource.Animation.slide_out_left);
            vf.ShowNext();
        }

        private void ShowPreviousView(ViewFlipper vf)
        {
            vf.SetInAnimation(this, Resource.Animation.slide_in_left);
            vf.SetOutAnimation(this, Resource.Animation.slide_out_right);
            vf.ShowPrevious();
        }
    }
}
