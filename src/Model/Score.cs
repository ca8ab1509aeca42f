using System;
using System.Runtime.Serialization;

namespace Quavivel.AlphabetMatch.Model
{
    /// <summary>
    /// The result of one finished game.
    /// </summary>
    public class Score
    {
        public DateTime DatePlayed { get; set; }
        public GameType GameType { get; set; }
        public DifficultyLevel Level { get; set; }
        public int NumberOfTries { get; set; }
        public int SecondsPlayed { get; set; }
        public int GameNumber { get; set; }

        /// <summary>
        /// Set on the first score of a best-scores list; not stored.
        /// </summary>
        [IgnoreDataMember]
        public bool IsBest { get; set; }
    }
}
