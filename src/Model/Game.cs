/*
 * Holds the state of one card-matching game: the grid size, the cards, and the counters for tries
 * and elapsed seconds. The constructor picks the columns and rows from the difficulty level and
 * creates an empty card collection, which GameVM.Start fills later. The tries and seconds counters
 * raise change notifications, but NumberOfCardsMatched does not. GetNewScore copies the current
 * counters into a Score that can be saved.
 */
using System;
using System.Collections.ObjectModel;

namespace Quavivel.AlphabetMatch.Model
{
    class Game : BasePropertyChanged
    {
        #region fields
        private ObservableCollection<Card> _listOfCards;
        private int _numberOfTries;
        private int _secondsPlayed;
        private GameType _gameType;
        private GameLanguage _language;
        private DifficultyLevel _level;
        /// <summary>
        /// This is a plain public field, so changing it raises no change notification. GameVM adds
        /// two to it for each matched pair and resets it when a game starts.
        /// </summary>
        public int NumberOfCardsMatched;
        #endregion

        #region properties
        public int Columns { get; set; }
        public int Rows { get; set; }

        internal ObservableCollection<Card> ListOfCards { get { return _listOfCards; } }

        public int DisappearDelay { get; set; } // In milliseconds. Fastest time to get both cards to disappear. ~1200 ms
        public int TurnBackDelay { get; set; } // In milliseconds. Slowest time to get them to turn once shown. 1500ms

        public int NumberOfTries
        {
            get
            {
                return _numberOfTries;
            }
            set
            {
                // The setter notifies only when the value really changes, so setting an
                // already-zero counter to 0 raises no event.
                if (_numberOfTries != value)
                {
                    _numberOfTries = value;
                    NotifyPropertyChanged("NumberOfTries");
                }

            }
        }
        public int SecondsPlayed
        {
            get
            {
                return _secondsPlayed;
            }
            set
            {
                if (_secondsPlayed != value)
                {
                    _secondsPlayed = value;
                    NotifyPropertyChanged("SecondsPlayed");
                }
            }
        }

        public GameType GameType { get { return _gameType; } }
        public GameLanguage Language { get { return _language; } }
        public DifficultyLevel Level { get { return _level; } }
        #endregion

        public Game(GameType gameType, GameLanguage language, DifficultyLevel level) : base()
        {
            _gameType = gameType;
            _language = language;
            _level = level;
            // The level sets the grid size: Easy is 3×4 = 12 cards, Medium is 4×6 = 24 and Hard is
            // 6×8 = 48. Any other level leaves Columns and Rows at 0, which gives a game with no
            // cards.
            switch (_level)
            {
                case DifficultyLevel.Easy:
                    Columns = 3;
                    Rows = 4;
                    break;
                case DifficultyLevel.Medium:
                    Columns = 4;
                    Rows = 6;
                    break;
                case DifficultyLevel.Hard:
                    Columns = 6;
                    Rows = 8;
                    break;
            }
            // The collection is created once and stays empty until GameVM.Start clears and fills
            // it.
            _listOfCards = new ObservableCollection<Card>();
        }

        /// <summary>
        /// Captures the counters as they are at the call, stamped with the current local time.
        /// GameVM passes its games-played count as gameNumber.
        /// </summary>
        internal Score GetNewScore(int gameNumber)
        {
            Score score = new Score()
            {
                DatePlayed = DateTime.Now,
                GameType = _gameType,
                Level = _level,
                NumberOfTries = _numberOfTries,
                SecondsPlayed = _secondsPlayed,
                GameNumber = gameNumber
            };
            return score;
        }
    }
}
