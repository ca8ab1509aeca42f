/*
 * Fixed counts; NumberOfBestScores caps each list of best scores.
 */
namespace Quavivel.AlphabetMatch
{
    static class Config
    {
        public const int NumberOfGamesBeforeFirstReview = 5;
        public const int NumberOfGamesPlayedInRowBeforeReview = 10;
        public const int NumberOfBestScores = 10;
    }
}
