/*
 * Tells whether a card shows its letter or its picture.
 */
namespace Quavivel.AlphabetMatch.Model
{
    public enum CardType
    {
        Letter,
        Image
    }
}
