/*
 * Runs one game board. OnCreate starts a game through GameVM and binds the counters, the sound
 * button, the ad banner and a grid whose CardAdapter draws each card from _shownCards. OnCardClick
 * turns at most two cards and counts a try on the second. It then either marks a pair matched or
 * lets the two turn back later, and delayed steps run through After on the UI thread and redraw
 * the grid. When PairMatched returns true, EndGame saves the score and settings and moves to the
 * scores screen.
 */
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using Quavivel.AlphabetMatch.Helpers;
using Quavivel.AlphabetMatch.Model;
using Quavivel.AlphabetMatch.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;

namespace Quavivel.AlphabetMatch
{
    /// <summary>
    /// The board: cards are turned two at a time; a pair found vanishes, two different cards turn
    /// back. The last pair saves the score and opens the best scores.
    /// </summary>
    [Activity(Label = "GameActivity")]
    class GameActivity : Activity
    {
        GameVM _viewModel;
        CardAdapter _adapter;
        TextView _tvTries;
        TextView _tvTime;
        Button _btnSound;
        AdView _adView;
        Timer _timer;
        // Face up: the cards of the current try and a found pair until it vanishes. Cards are told
        // apart by reference, as Card.Equals matches the two cards of a pair.
        readonly HashSet<Card> _shownCards = new HashSet<Card>(ReferenceEqualityComparer.Instance);
        // The cards of the current try that are not matched, at most two.
        readonly List<Card> _turnedCards = new List<Card>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.GameLayout);
            _tvTries = FindViewById<TextView>(Resource.Id.GameTriesText);
            _tvTime = FindViewById<TextView>(Resource.Id.GameTimeText);
            _btnSound = FindViewById<Button>(Resource.Id.GameSoundButton);
            _adView = FindViewById<AdView>(Resource.Id.GameAdView);
            _btnSound.Click += OnSoundClick;

            _viewModel = new GameVM();
            _viewModel.Init();
            _viewModel.Start();
            _viewModel.PropertyChanged += (s, e) => ShowSound();
            // Kept in a local: the timer and the counter handler hold this object, while the
            // adapter reads CurrentGame again on every call.
            Game game = _viewModel.CurrentGame;
            game.PropertyChanged += (s, e) => ShowCounters();

            _adapter = new CardAdapter(this);
            // NumColumns lays the cards out in the game's columns; the Default sizes are only
            // stored on the view.
            var board = new GridViewTiles(this) { NumColumns = game.Columns, DefaultColumns = game.Columns, DefaultRows = game.Rows };
            board.Adapter = _adapter;
            board.ItemClick += OnCardClick;
            FindViewById<FrameLayout>(Resource.Id.GameBoardFrame).AddView(board);

            ShowCounters();
            ShowSound();
            if (_viewModel.ShowAds)
            {
                _adView.LoadAd(new AdRequest.Builder().Build());
                _adView.AdListener = new AdListenerHelper();
            }
            else
            {
                _adView.Visibility = ViewStates.Gone;
            }

            _timer = new Timer(1000);
            // System.Timers.Timer raises Elapsed on a pool thread, so the tick is moved to the UI
            // thread; the change then raises PropertyChanged, which redraws the counters.
            _timer.Elapsed += (s, e) => RunOnUiThread(() => game.SecondsPlayed++);
        }

        protected override void OnResume()
        {
            base.OnResume();
            _adView.Resume();
            // The timer is created stopped and runs only between OnResume and OnPause, so time
            // away from the board is not counted.
            _timer.Start();
        }

        protected override void OnPause()
        {
            _timer.Stop();
            _adView.Pause();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            _timer.Dispose();
            _adView.Destroy();
            base.OnDestroy();
        }

        private void ShowCounters()
        {
            _tvTries.Text = _viewModel.CurrentGame.NumberOfTries.ToString();
            // mm is the minutes part only: 75 seconds show 01:15, and 3700 seconds (one hour, one
            // minute and 40 seconds) show 01:40.
            _tvTime.Text = TimeSpan.FromSeconds(_viewModel.CurrentGame.SecondsPlayed).ToString(@"mm\:ss");
        }

        private void ShowSound()
        {
            _btnSound.SetText(_viewModel.IsSoundOn ? Resource.String.Sound_On : Resource.String.Sound_Off);
        }

        private void OnSoundClick(object sender, EventArgs e)
        {
            _viewModel.SwitchSound();
            _viewModel.SaveSettingsAsync();
        }

        /// <summary>
        /// A shown or matched card does nothing; a third card turns the last two back at once.
        /// </summary>
        private void OnCardClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Game game = _viewModel.CurrentGame;
            Card card = game.ListOfCards[e.Position];
            // Tapping a card of the current try again, or a matched card, counts nothing and
            // starts no try.
            if (card.HasBeenMatched || _shownCards.Contains(card))
            {
                return;
            }
            // Two cards still up means a mismatch is waiting for its delay; the third tap turns
            // them back now and starts a new try.
            if (_turnedCards.Count == 2)
            {
                TurnBack();
            }
            _shownCards.Add(card);
            _turnedCards.Add(card);
            PlaySound(card.SoundSource);
            if (_turnedCards.Count == 2)
            {
                // One try is counted on each second card, matched or not.
                game.NumberOfTries++;
                Card[] pair = _turnedCards.ToArray();
                if (pair[0].Equals(pair[1]))
                {
                    // Cleared at once so the next tap starts a new try, while the pair stays in
                    // _shownCards, face up, until DisappearDelay passes.
                    _turnedCards.Clear();
                    pair[0].HasBeenMatched = true;
                    pair[1].HasBeenMatched = true;
                    PlaySound(Resource.Raw.Card_Place);
                    After(game.DisappearDelay, () => _shownCards.ExceptWith(pair));
                    if (_viewModel.PairMatched())
                    {
                        EndGame();
                    }
                }
                else
                {
                    After(game.TurnBackDelay, () =>
                    {
                        // Turns back only if the same two cards are still the current try: after
                        // A, B (no match) and then C before the delay, _turnedCards is [C], so C
                        // stays up.
                        if (_turnedCards.SequenceEqual(pair, ReferenceEqualityComparer.Instance))
                        {
                            TurnBack();
                        }
                    });
                }
            }
            _adapter.NotifyDataSetChanged();
        }

        private void TurnBack()
        {
            _shownCards.ExceptWith(_turnedCards);
            _turnedCards.Clear();
        }

        private async void After(int milliseconds, Action action)
        {
            // The continuation may run off the UI thread, so the action and the redraw are sent
            // back to it.
            await Task.Delay(milliseconds).ConfigureAwait(false);
            RunOnUiThread(() =>
            {
                action();
                _adapter.NotifyDataSetChanged();
            });
        }

        private void PlaySound(int soundSource)
        {
            if (_viewModel.IsSoundOn)
            {
                MediaPlayer.Create(this, soundSource).Start();
            }
        }

        private void EndGame()
        {
            // The timer stops first, so the seconds are fixed before the score is saved.
            _timer.Stop();
            _viewModel.SaveNewScoreAsync();
            _viewModel.SaveSettingsAsync();
            StartActivity(new Intent(this, typeof(ScoresActivity)));
            // Finish takes the board off the back stack, so back from the scores does not return
            // to a finished game.
            Finish();
        }

        /// <summary>
        /// A tile a card: its letter or picture while shown, the card back while not, nothing once
        /// its pair has vanished.
        /// </summary>
        class CardAdapter : BaseAdapter<Card>
        {
            private GameActivity context;

            public CardAdapter(GameActivity context)
            {
                this.context = context;
            }

            public override Card this[int position] => context._viewModel.CurrentGame.ListOfCards[position];

            public override int Count => context._viewModel.CurrentGame.ListOfCards.Count;

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                Card card = this[position];
                bool shown = context._shownCards.Contains(card);
                View view;
                if (shown && card.CardType == CardType.Letter)
                {
                    view = new TextView(context) { Text = card.Letter };
                }
                else
                {
                    var image = new ImageView(context);
                    image.SetImageResource(shown ? card.ImageSource : Resource.Drawable.card_back);
                    view = image;
                }
                // A matched card still shown stays visible while its pair waits to vanish; once
                // taken from _shownCards it is Invisible, which keeps its grid cell so the other
                // cards do not shift.
                view.Visibility = card.HasBeenMatched && !shown ? ViewStates.Invisible : ViewStates.Visible;
                return view;
            }
        }
    }
}
