/*
 * Checks the rules behind the app's jobs through the app's own classes. Scores are saved with
 * ScoreDataHelper.Instance and read back through BestScoresVM, cards are dealt by GameVM from the
 * cached settings, and BestScoresVM decides when to ask for a review. The score test ends by
 * starting the app on its data folder and checking that the scores screen agrees.
 */
using Quavivel.AlphabetMatch.DataAccess;
using Quavivel.AlphabetMatch.Model;
using Quavivel.AlphabetMatch.ViewModel;
using System.Linq;
using Xunit;
using static AlphabetMatch.Tests.Phone;

namespace AlphabetMatch.Tests
{
    /// <summary>The rules that the jobs rest on, through the app's own classes.</summary>
    public class ModelTests
    {
        private readonly string _data = NewDataFolder();

        [Fact]
        public void Best_scores_are_of_the_type_and_level_best_first_capped_and_kept_in_the_file()
        {
            // Sorted by tries and then seconds, these are (3,125), (3,130), (4,10), ... (9,100),
            // (9,200), (10,1), (11,1). Only ten are kept, which drops (10,1) and (11,1). Equal
            // tries are ordered by fewer seconds.
            var scores = new[] { (9, 200), (3, 130), (3, 125), (4, 10), (8, 1), (7, 1), (6, 1), (5, 2), (5, 1), (9, 100), (10, 1), (11, 1) };
            foreach (var (tries, seconds) in scores)
                Save(GameType.Pictures, DifficultyLevel.Medium, tries, seconds);
            // These two are better than every score above but are of another type or level, so
            // they must not appear.
            Save(GameType.Letters, DifficultyLevel.Medium, 1, 1);
            Save(GameType.Pictures, DifficultyLevel.Easy, 1, 1);
            var viewModel = new BestScoresVM();
            viewModel.Init();
            // Index 1 for both type and level must select Pictures and Medium, the pair saved
            // above, for the assertion to hold.
            viewModel.SelectedGameTypeIndex = 1;
            viewModel.SelectedLevelIndex = 1;
            viewModel.SetIsInitialized();

            var best = viewModel.ListOfBestScores;
            Assert.Equal(scores.OrderBy(s => s).Take(10), best.Select(s => (s.NumberOfTries, s.SecondsPlayed)));
            // Only the first row, the best one, is marked IsBest.
            Assert.Equal(best.Select((s, i) => i == 0), best.Select(s => s.IsBest));

            // On the device the list has ten rows, and the top one is 3 tries in 02:05, which is
            // 125 seconds.
            SaveSettings(_data, new GameSettings { SelectedGameTypeIndex = 1, SelectedLevelIndex = 1 });
            Start(_data);
            var rows = Rows(Run("click MainScoresButton"), "ScoresListView");
            Assert.Equal(10, rows.Length);
            Assert.StartsWith("3 02:05 ", rows[0]);
        }

        private static void Save(GameType gameType, DifficultyLevel level, int tries, int seconds)
        {
            // Tries and seconds are set directly, so a score can be saved without playing a game.
            var game = new Game(gameType, GameLanguage.English, level) { NumberOfTries = tries, SecondsPlayed = seconds };
            ScoreDataHelper.Instance.SaveScore(game.GetNewScore(1));
        }

        [Fact]
        public void Dealing_gives_each_card_one_equal_partner_from_either_side()
        {
            // The cached settings are changed in place before each GameVM is built, and the deal
            // is checked against the level they select.
            var settings = GameSettingsCache.GetGameSettings();
            for (int level = 0; level < 3; level++)
            {
                foreach (var gameType in new[] { GameType.Letters, GameType.Pictures })
                {
                    settings.SelectedGameTypeIndex = (int)gameType;
                    settings.SelectedLevelIndex = level;
                    var viewModel = new GameVM();
                    viewModel.Init();
                    viewModel.Start();

                    var cards = viewModel.CurrentGame.ListOfCards;
                    Assert.Equal(settings.SelectedLevel.Columns * settings.SelectedLevel.Rows, cards.Count);
                    foreach (var card in cards)
                    {
                        // Equality must hold both ways and match exactly one other card, so each
                        // face occurs in exactly one pair.
                        var partner = Assert.Single(cards, c => c != card && c.Equals(card) && card.Equals(c));
                        // A letters game pairs two letters and a pictures game pairs a letter with
                        // an image. The two types are sorted before comparing, so either order
                        // passes.
                        var pair = new[] { CardType.Letter, gameType == GameType.Letters ? CardType.Letter : CardType.Image };
                        Assert.Equal(pair, new[] { card.CardType, partner.CardType }.OrderBy(t => t));
                    }
                }
            }
            // Distinct keeps one of two separate cards with the same type and value, which needs
            // Card's Equals and GetHashCode to agree.
            Assert.Single(new[] { new Card(CardType.Image, 0), new Card(CardType.Image, 0) }.Distinct());
        }

        [Fact]
        public void Review_is_asked_at_the_fifth_game_then_every_tenth_until_reviewed()
        {
            var viewModel = new BestScoresVM();
            viewModel.Init();
            viewModel.GameSettings.UserReviewed = false;
            // Where is lazy, so each count is set only as Assert.Equal enumerates, in order. The
            // prompt comes at 5, then at 10 and 20, but not at 15.
            var asked = new[] { 4, 5, 6, 10, 15, 20 }.Where(games =>
            {
                viewModel.GameSettings.NumberOfGamesPlayed = games;
                return viewModel.DisplayReview();
            });
            Assert.Equal(new[] { 5, 10, 20 }, asked);

            // The count is left at 20, which asked before; once the user has reviewed, it no
            // longer does.
            viewModel.GameSettings.UserReviewed = true;
            Assert.False(viewModel.DisplayReview());
        }
    }
}
