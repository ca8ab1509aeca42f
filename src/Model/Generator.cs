using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavivel.AlphabetMatch.Model
{
    /// <summary>
    /// Deals the cards of a new game.
    /// </summary>
    static class Generator
    {
        private static readonly Dictionary<GameLanguage, string> Alphabets = new Dictionary<GameLanguage, string>
        {
            { GameLanguage.English, "ABCDEFGHIJKLMNOPQRSTUVWXYZ" }
        };

        private static readonly Random Randomizer = new Random();

        /// <summary>
        /// numberOfCards / 2 different letters at random, two cards each, shuffled: two letter cards,
        /// or for Pictures a letter card and its picture card. Every card holds both its letter and
        /// its picture, so a pair is equal from either side.
        /// </summary>
        internal static List<Card> Generate(GameType gameType, GameLanguage language, int numberOfCards)
        {
            var cards = new List<Card>();
            foreach (char letter in Alphabets[language].OrderBy(l => Randomizer.Next()).Take(numberOfCards / 2))
            {
                cards.Add(NewCard(CardType.Letter, letter));
                cards.Add(NewCard(gameType == GameType.Pictures ? CardType.Image : CardType.Letter, letter));
            }
            return cards.OrderBy(c => Randomizer.Next()).ToList();
        }

        private static Card NewCard(CardType cardType, char letter)
        {
            return new Card(cardType, Resource.Raw.Turn_Card)
            {
                Letter = letter.ToString(),
                // The letter's picture is the drawable letter_a ... letter_z.
                ImageSource = (int)typeof(Resource.Drawable).GetField("letter_" + char.ToLower(letter)).GetValue(null)
            };
        }
    }
}
