using Quavivel.AlphabetMatch.Model;
using System.Collections.Generic;
using System.Linq;

namespace Quavivel.AlphabetMatch.DataAccess
{
    /// <summary>
    /// Keeps every score in memory, loaded once from its file, and writes the file on each save.
    /// </summary>
    class ScoreDataHelper
    {
        private const string ScoresFileName = "Scores.xml";
        private static ScoreDataHelper _instance;
        private readonly List<Score> _scores;

        private ScoreDataHelper()
        {
            _scores = DataAccessHelper.Read<List<Score>>(ScoresFileName) ?? new List<Score>();
        }

        internal static ScoreDataHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScoreDataHelper();
                }
                return _instance;
            }
        }

        internal void SaveScore(Score score)
        {
            _scores.Add(score);
            DataAccessHelper.Write(ScoresFileName, _scores);
        }

        /// <summary>
        /// The type's and level's scores, fewest tries first, then fewest seconds, at most
        /// NumberOfBestScores. They are the stored objects themselves, so the last saved score can
        /// be found by reference.
        /// </summary>
        internal List<Score> GetBestScores(GameType gameType, DifficultyLevel level)
        {
            return _scores.Where(s => s.GameType == gameType && s.Level == level)
                .OrderBy(s => s.NumberOfTries)
                .ThenBy(s => s.SecondsPlayed)
                .Take(Config.NumberOfBestScores)
                .ToList();
        }
    }
}
