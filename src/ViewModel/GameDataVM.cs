using Quavivel.AlphabetMatch.DataAccess;
using Quavivel.AlphabetMatch.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Quavivel.AlphabetMatch.ViewModel
{
    class GameDataVM : BasePropertyChanged
    {

        #region fields

        /// <summary>
        /// Index of the selected game type
        /// </summary>
        private int _selectedGameTypeIndex;
        /// <summary>
        /// Starts at -1 in the constructor, so the first assignment from saved settings always
        /// counts as a change and raises a notification.
        /// </summary>
        private int _selectedLevelIndex;
        private int _selectedLanguageIndex;
        private GameSettings _gameSettings;
#endregion


        #region properties
        /// <summary>
        /// Excluded from DataContract serialization.
        /// </summary>
        [IgnoreDataMember]
        internal List<GameTypeSelection> ListOfGameTypes { get; set; }
        [IgnoreDataMember]
        internal GameTypeSelection SelectedGameType
        {
            // An out-of-range index is reset to 0 directly in the field, so no change notification
            // is raised. An empty list still throws.
            get
            {
                if (_selectedGameTypeIndex < 0 || _selectedGameTypeIndex >= ListOfGameTypes.Count)
                {
                    _selectedGameTypeIndex = 0;
                }
                return ListOfGameTypes[_selectedGameTypeIndex];
            }
        }

        /// <summary>
        /// Index of a game type in the ListOfGameTypes
        /// </summary>
        internal int SelectedGameTypeIndex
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
                }
            }
        }
        [IgnoreDataMember]
        internal List<GameLevelSelection> ListOfLevels { get; set; }
        [IgnoreDataMember]
        internal GameLevelSelection SelectedLevel
        {
            get
            {
                if (_selectedLevelIndex < 0 || _selectedLevelIndex >= ListOfLevels.Count)
                {
                    _selectedLevelIndex = 0;
                }

                return ListOfLevels[_selectedLevelIndex];
            }
        }
        internal int SelectedLevelIndex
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
                }
            }
        }

        [IgnoreDataMember]
        public List<GameLanguageSelection> ListOfLanguages { get; set; }
        [IgnoreDataMember]
        internal GameLanguageSelection SelectedLanguage
        {
            get
            {
                if (_selectedLanguageIndex < 0 || _selectedLanguageIndex >= ListOfLanguages.Count)
                {
                    _selectedLanguageIndex = 0;
                }

                return ListOfLanguages[_selectedLanguageIndex];
            }
        }
        internal int SelectedLanguageIndex
        {
            get
            {
                return _selectedLanguageIndex;
            }
            set
            {
                if (_selectedLanguageIndex != value)
                {
                    _selectedLanguageIndex = value;
                    NotifyPropertyChanged("SelectedLanguageIndex");
                }
            }
        }
        #endregion

        internal GameDataVM() : base()
        {
            _selectedLevelIndex = -1;
            _selectedGameTypeIndex = -1;
            _selectedLanguageIndex = -1;
            ListOfGameTypes = new List<GameTypeSelection>();
            ListOfLevels = new List<GameLevelSelection>();
            ListOfLanguages = new List<GameLanguageSelection>();
        }

        /// <summary>
        /// Runs only once per instance, because the first call sets _gameSettings. List items are
        /// copied into this object's own lists. The indices are then assigned through the setters,
        /// so listeners are notified.
        /// </summary>
        internal void LoadSettingsAsync()
        {
            if (_gameSettings != null)
            {
                return;
            }
            _gameSettings = GameSettingsCache.LoadGameSettingsAsync();
            foreach (var item in _gameSettings.ListOfGameTypes)
            {
                ListOfGameTypes.Add(item);
            }
            foreach (var item in _gameSettings.ListOfLevels)
            {
                ListOfLevels.Add(item);
            }
            foreach (var item in _gameSettings.ListOfLanguages)
            {
                ListOfLanguages.Add(item);
            }
            SelectedGameTypeIndex = _gameSettings.SelectedGameTypeIndex;
            SelectedLevelIndex = _gameSettings.SelectedLevelIndex;
            SelectedLanguageIndex = _gameSettings.SelectedLanguageIndex;

        }

        /// <summary>
        /// Writes the selected indices back into the loaded settings object. It does nothing before
        /// LoadSettingsAsync has run.
        /// </summary>
        internal void UpdateSettings()
        {
            if(_gameSettings == null)
            {
                return;
            }
            _gameSettings.SelectedGameTypeIndex = _selectedGameTypeIndex;
            _gameSettings.SelectedLevelIndex = _selectedLevelIndex;
            _gameSettings.SelectedLanguageIndex = _selectedLanguageIndex;
        }

        /// <summary>
        /// Only sets the flag in memory. It is not persisted until SaveSettingsAsync runs.
        /// </summary>
        internal void ReviewClicked()
        {
            _gameSettings.UserReviewed = true;
        }

        /// <summary>
        /// The save runs on a thread-pool task. Because the method is async void, callers cannot
        /// wait for it and carry on immediately.
        /// </summary>
        internal async void SaveSettingsAsync()
        {
            if(_gameSettings == null)
            {
                return;
            }
            await Task.Run(() => {
                DataAccessHelper.SaveGameSettingsAsync(_gameSettings);
            });
        }

        #region next/prev methods
        /// <summary>
        /// Wraps around: with 3 game types, index 2 goes to 0, and otherwise the index goes up by
        /// one.
        /// </summary>
        internal void MoveToNextGameType()
        {
            if (SelectedGameTypeIndex < ListOfGameTypes.Count - 1)
            {
                SelectedGameTypeIndex = _selectedGameTypeIndex + 1;
            }
            else
            {
                SelectedGameTypeIndex = 0;
            }
        }
        /// <summary>
        /// Wraps around the other way: index 0 goes to Count - 1.
        /// </summary>
        internal void MoveToPrevGameType()
        {
            if (SelectedGameTypeIndex > 0)
            {
                SelectedGameTypeIndex = _selectedGameTypeIndex - 1;
            }
            else
            {
                SelectedGameTypeIndex = ListOfGameTypes.Count - 1;
            }
        }

        /// <summary>
        /// Same wrap-around rule as for game types, applied to levels.
        /// </summary>
        internal void MoveToNextLevel()
        {
            if (SelectedLevelIndex < ListOfLevels.Count - 1)
            {
                SelectedLevelIndex = _selectedLevelIndex + 1;
            }
            else
            {
                SelectedLevelIndex = 0;
            }
        }
        internal void MoveToPrevLevel()
        {
            if (SelectedLevelIndex > 0)
            {
                SelectedLevelIndex = _selectedLevelIndex - 1;
            }
            else
            {
                SelectedLevelIndex = ListOfLevels.Count - 1;
            }
        }
        #endregion

    }
}
