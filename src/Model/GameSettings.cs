/*
 * Gathers the user's selections, play counters and options that the settings file stores, and the
 * choosable lists of game types, levels and languages that the constructor builds. A selection is
 * kept as an index into its list and turned into the entry by the matching Selected property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavivel.AlphabetMatch.Model
{
    /// <summary>
    /// The selection, the game stats and the options, stored between runs. The lists to choose
    /// from are built in code and not stored.
    /// </summary>
    public class GameSettings
    {
        public GameSettings()
        {
            SoundOn = true;
            ListOfGameTypes = new List<GameTypeSelection>
            {
                new GameTypeSelection { GameType = GameType.Letters, ImagePath = Resource.Drawable.game_type_letters },
                new GameTypeSelection { GameType = GameType.Pictures, ImagePath = Resource.Drawable.game_type_pictures }
            };
            ListOfLevels = new List<GameLevelSelection>();
            // One entry per DifficultyLevel in enum value order, so index 0 is Easy, 1 Medium and
            // 2 Hard.
            foreach (DifficultyLevel level in Enum.GetValues(typeof(DifficultyLevel)))
            {
                // The board size of a level is the one the game gives it.
                var game = new Game(GameType.Letters, GameLanguage.English, level);
                ListOfLevels.Add(new GameLevelSelection { Level = level, Columns = game.Columns, Rows = game.Rows });
            }
            ListOfLanguages = new List<GameLanguageSelection> { new GameLanguageSelection { Language = GameLanguage.English } };
        }

        /// <summary>
        /// Indexes start at 0, so fresh settings select the first entry of each list: Letters, Easy
        /// and English.
        /// </summary>
        public int SelectedGameTypeIndex { get; set; }
        public int SelectedLevelIndex { get; set; }
        public int SelectedLanguageIndex { get; set; }
        public int NumberOfGamesPlayed { get; set; }
        public DateTime DateOfLastGamePlayed { get; set; }
        public bool UserReviewed { get; set; }
        public bool SoundOn { get; set; }
        public bool HideAds { get; set; }

        /// <summary>
        /// Kept out of the saved XML, so the choosable lists are never read from the file.
        /// </summary>
        [IgnoreDataMember]
        public List<GameTypeSelection> ListOfGameTypes { get; private set; }
        [IgnoreDataMember]
        public List<GameLevelSelection> ListOfLevels { get; private set; }
        [IgnoreDataMember]
        public List<GameLanguageSelection> ListOfLanguages { get; private set; }

        /// <summary>
        /// An index outside its list makes the getter throw ArgumentOutOfRangeException.
        /// </summary>
        [IgnoreDataMember]
        public GameTypeSelection SelectedGameType { get { return ListOfGameTypes[SelectedGameTypeIndex]; } }
        [IgnoreDataMember]
        public GameLevelSelection SelectedLevel { get { return ListOfLevels[SelectedLevelIndex]; } }
        [IgnoreDataMember]
        public GameLanguageSelection SelectedLanguage { get { return ListOfLanguages[SelectedLanguageIndex]; } }
    }
}
