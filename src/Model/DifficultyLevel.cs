/*
 * Levels of play; each has its own board size and scores.
 */
namespace Quavivel.AlphabetMatch.Model
{
    public enum DifficultyLevel
    {
        Easy,
        Medium,
        Hard
    }
}
