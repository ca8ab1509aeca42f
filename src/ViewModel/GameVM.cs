/*
 * Runs one game: Init builds a Game from the cached settings, and Start fills it with generated
 * cards and resets its counters. Each PairMatched call adds two matched cards, and when all cards
 * are matched it updates the game statistics in the settings, which are only saved by
 * SaveSettingsAsync. SaveNewScoreAsync stores the finished game's score, and the static LastScore
 * lets the scores list highlight it.
 */
using Quavivel.AlphabetMatch.DataAccess;
using Quavivel.AlphabetMatch.Model;
using System;

namespace Quavivel.AlphabetMatch.ViewModel
{
    class GameVM : BasePropertyChanged
    {
        #region fields
        private GameSettings _gameSettings;
        private Game _currentGame;

        private int _numberOfCards;
        #endregion

        #region static properties
        /// <summary>
        /// Static, so it outlives this instance and can be read from the scores screen.
        /// </summary>
        public static Score LastScore;
        #endregion

        #region properties
        public Game CurrentGame { get { return _currentGame; } }
        public bool IsSoundOn { get { return _gameSettings.SoundOn; } }
        public bool ShowAds { get { return !_gameSettings.HideAds; } }
        #endregion


        public GameVM() : base()
        {

        }

        #region methods
        /// <summary>
        /// The card count is the grid size from the level, for example 4×6 = 24 for Medium.
        /// </summary>
        public void Init()
        {
            // setting up game settings
            _gameSettings = GameSettingsCache.GetGameSettings();

            // initialize game
            _currentGame = new Game(_gameSettings.SelectedGameType.GameType, _gameSettings.SelectedLanguage.Language, _gameSettings.SelectedLevel.Level)
            {
                NumberOfTries = 0,
                SecondsPlayed = 0,
                DisappearDelay = 1200,
                TurnBackDelay = 1500

            };
            _numberOfCards = _currentGame.Columns * _currentGame.Rows;
        }

        internal bool DisplayInterstitialAd()
        {
            return false;
        }

        /// <summary>
        /// The collection is cleared and refilled in place, so observers of the
        /// ObservableCollection receive the Clear and each Add.
        /// </summary>
        public void Start()
        {
            _currentGame.ListOfCards.Clear();
            foreach (var item in Generator.Generate(_currentGame.GameType, _currentGame.Language, _numberOfCards))
            {
                _currentGame.ListOfCards.Add(item);
            }

            _currentGame.SecondsPlayed = 0;
            _currentGame.NumberOfTries = 0;
            _currentGame.NumberOfCardsMatched = 0;
        }

        /// <summary>
        /// Completion is reached when the matched count reaches the card count: with 12 cards, the
        /// sixth pair gives 12 ≥ 12 and returns true. The games-played count and date change only
        /// in memory.
        /// </summary>
        public bool PairMatched()
        {
            _currentGame.NumberOfCardsMatched += 2;
            if (AreAllCardsMatched())
            {
                // update game stats
                _gameSettings.NumberOfGamesPlayed += 1;
                _gameSettings.DateOfLastGamePlayed = DateTime.Now;
                return true;
            }
            return false;
        }

        public void SwitchSound()
        {
            _gameSettings.SoundOn = !_gameSettings.SoundOn;
            // Listeners bound to "VolumeSymbol" refresh after the toggle. The new SoundOn value is
            // saved only by SaveSettingsAsync.
            NotifyPropertyChanged("VolumeSymbol");
        }

        private bool AreAllCardsMatched()
        {
            if (_currentGame.NumberOfCardsMatched >= _numberOfCards)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region methods for DataAccessLayer
        internal void SaveSettingsAsync()
        {
            DataAccessHelper.SaveGameSettingsAsync(_gameSettings);
        }
        /// <summary>
        /// The game number is the current games-played count. After PairMatched reports completion,
        /// that count already includes this game, so the first finished game gets number 1.
        /// </summary>
        internal void SaveNewScoreAsync()
        {
            // save new score
            LastScore = _currentGame.GetNewScore(_gameSettings.NumberOfGamesPlayed);
            ScoreDataHelper.Instance.SaveScore(LastScore);
        }
        #endregion
    }
}
