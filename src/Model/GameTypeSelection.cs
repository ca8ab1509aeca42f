namespace Quavivel.AlphabetMatch.Model
{
    public class GameTypeSelection
    {
        public GameType GameType { get; set; }

        /// <summary>
        /// Drawable resource id of the game type's picture.
        /// </summary>
        public int ImagePath { get; set; }
    }
}
