/*
 * Languages a game can deal letters from; only English exists.
 */
namespace Quavivel.AlphabetMatch.Model
{
    public enum GameLanguage
    {
        English
    }
}
