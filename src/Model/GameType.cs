namespace Quavivel.AlphabetMatch.Model
{
    /// <summary>
    /// Letters: pairs of two letter cards. Pictures: a letter card and its picture card.
    /// </summary>
    public enum GameType
    {
        Letters,
        Pictures
    }
}
