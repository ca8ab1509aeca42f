/*
 * A choosable level with the board columns and rows it uses.
 */
namespace Quavivel.AlphabetMatch.Model
{
    public class GameLevelSelection
    {
        public DifficultyLevel Level { get; set; }
        public int Columns { get; set; }
        public int Rows { get; set; }
    }
}
