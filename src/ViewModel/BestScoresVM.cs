/*
 * Supplies the best-score list for the selected game type and level, reading settings from
 * GameSettingsCache. Callers must call Init, then set the indices, then call SetIsInitialized.
 * Before that, index changes do not query scores. Each reload clears and refills the same list
 * instance. The class also decides when to ask for a review and records that the user has
 * reviewed.
 */
using Quavivel.AlphabetMatch.DataAccess;
using Quavivel.AlphabetMatch.Model;
using System;
using System.Collections.Generic;

namespace Quavivel.AlphabetMatch.ViewModel
{
    class BestScoresVM : BasePropertyChanged
    {
        private bool _isInitialized;
        private int _selectedGameTypeIndex;
        private int _selectedLevelIndex;

        #region properties

        /// <summary>
        /// The list is created once and never replaced, so adapters that hold it see every refill.
        /// </summary>
        public BestScoresVM() : base()
        {
            _isInitialized = false;
            ListOfBestScores = new List<Score>();
        }

        public void Init()
        {
            GameSettings = GameSettingsCache.GetGameSettings();
        }

        public List<Score> ListOfBestScores { get; private set; }

        public GameSettings GameSettings { get; private set; }
        public bool ShowAds { get { return !GameSettings.HideAds; } }

        public int SelectedGameTypeIndex
        {
            get
            {
                return _selectedGameTypeIndex;
            }
            set
            {
                if (_selectedGameTypeIndex != value)
                {
                    _selectedGameTypeIndex = value;
                    NotifyPropertyChanged("SelectedGameTypeIndex");
                    // Index changes made during setup do not trigger a query. SetIsInitialized
                    // does the first load.
                    if (_isInitialized)
                    {
                        UpdateScores();
                    }
                }
            }
        }

        public int SelectedLevelIndex
        {
            get
            {
                return _selectedLevelIndex;
            }
            set
            {
                if (_selectedLevelIndex != value)
                {
                    _selectedLevelIndex = value;
                    NotifyPropertyChanged("SelectedLevelIndex");
                    if (_isInitialized)
                    {
                        UpdateScores();
                    }
                }
            }
        }

        #endregion
        internal void SetIsInitialized()
        {
            _isInitialized = true;
            UpdateScores();
        }
        /// <summary>
        /// Both indices must be in range of the settings lists, or the list indexer throws. Only
        /// the first score returned is flagged IsBest. For example, for three scores the flags are
        /// true, false, false.
        /// </summary>
        private void UpdateScores()
        {
            bool isBest = true;
            if (!_isInitialized)
            {
                throw new InvalidOperationException("Not Initialized");
            }
            var list = ScoreDataHelper.Instance.GetBestScores(GameSettings.ListOfGameTypes[_selectedGameTypeIndex].GameType, GameSettings.ListOfLevels[_selectedLevelIndex].Level);
            ListOfBestScores.Clear();
            foreach (Score item in list)
            {
                item.IsBest = isBest;
                ListOfBestScores.Add(item);
                isBest = false;
            }
        }

        internal void Reviewed()
        {
            GameSettings.UserReviewed = true;
            SaveSettingsAsync();
        }

        /// <summary>
        /// No review is asked for before the first threshold is reached or once the user has
        /// reviewed. After that, it is asked for exactly at the first threshold and at every
        /// multiple of the repeat count. For example, with thresholds 5 and 10: 4 games gives
        /// false, 5 true, 7 false, 10 true.
        /// </summary>
        internal bool DisplayReview()
        {
            if (GameSettings == null)
            {
                throw new NullReferenceException("GameSettings");
            }
            if (GameSettings.NumberOfGamesPlayed < Config.NumberOfGamesBeforeFirstReview)
            {
                return false;
            }
            if (GameSettings.UserReviewed)
            {
                return false;
            }
            if (GameSettings.NumberOfGamesPlayed == Config.NumberOfGamesBeforeFirstReview)
            {
                return true;
            }
            if (GameSettings.NumberOfGamesPlayed % Config.NumberOfGamesPlayedInRowBeforeReview == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the selections into the shared settings without saving them.
        /// </summary>
        public void UpdateSettings()
        {
            GameSettings.SelectedGameTypeIndex = _selectedGameTypeIndex;
            GameSettings.SelectedLevelIndex = _selectedLevelIndex;
        }

        internal void SaveSettingsAsync()
        {
            DataAccessHelper.SaveGameSettingsAsync(GameSettings);
        }
    }
}
