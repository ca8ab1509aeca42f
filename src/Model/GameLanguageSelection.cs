/*
 * One entry in the settings' list of choosable languages.
 */
namespace Quavivel.AlphabetMatch.Model
{
    public class GameLanguageSelection
    {
        public GameLanguage Language { get; set; }
    }
}
