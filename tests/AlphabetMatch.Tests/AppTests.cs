/*
 * Runs the app's user-facing jobs end to end through the Phone helpers. Each test starts the app
 * on its own data folder, drives it with actions such as click, tap, swipe, wait, rotate, press
 * and back, and checks the printed screens and the GameSettings.xml file written in that folder.
 * Some tests first seed GameSettings with SaveSettings, for example to start with games already
 * played or with ads hidden. Calling Start a second time on the same folder shows what the app
 * kept across a restart.
 */
using Quavivel.AlphabetMatch.Model;
using System;
using System.IO;
using System.Linq;
using Xunit;
using static AlphabetMatch.Tests.Phone;

namespace AlphabetMatch.Tests
{
    /// <summary>The app's jobs, run from the device as a user would.</summary>
    public class AppTests
    {
        /// <summary>
        /// The tests match this with Contains and DoesNotContain, so the prompt is found anywhere
        /// in a printed screen.
        /// </summary>
        private const string Review = "dialog: Do you like the game?";
        private const string StorePage = "> link opened: market://details?id=com.quavivel.alphabetmatch";
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets a folder of
        /// its own and sees no other test's scores or settings.
        /// </summary>
        private readonly string _data = NewDataFolder();

        /// <summary>
        /// The file is read afresh on each access, so every assertion sees it as last written.
        /// </summary>
        private string Settings => File.ReadAllText(Path.Combine(_data, "GameSettings.xml"));

        [Fact]
        public void Start_shows_the_menu_past_the_splash_and_back_ends_the_app()
        {
            string screen = Start(_data);

            Assert.StartsWith("[MainActivity]", screen);
            Assert.Contains("> ads initialised", screen);
            // Back from the menu ends the app, so no earlier screen is left beneath the menu to
            // return to.
            Assert.Contains("(the app has ended)", Run("back"));
        }

        [Fact]
        public void Menu_opens_the_game_and_the_scores_and_Review_stops_the_prompt()
        {
            // Five games played is a count at which ModelTests expects the review prompt. The test
            // checks that reviewing from the menu removes it from the scores screen.
            SaveSettings(_data, new GameSettings { NumberOfGamesPlayed = 5 });
            Start(_data);

            Assert.StartsWith("[GameActivity]", Run("click MainNewGameButton"));
            // Back leaves the game for the menu; the store page line is the event printed when the
            // review link opens.
            Assert.Contains(StorePage, Run("back", "click MainReviewButton"));
            Run("wait 300");
            Assert.Contains("<UserReviewed>true</UserReviewed>", Settings);
            string scores = Run("click MainScoresButton");
            Assert.StartsWith("[ScoresActivity]", scores);
            Assert.DoesNotContain(Review, scores);
        }

        [Fact]
        public void A_whole_game_saves_its_score_and_the_scores_show_it_highlighted()
        {
            Start(_data);
            // With default settings the game deals the easy board of 12 cards. The swipe tests
            // show 24 for Medium and 48 for Hard.
            Assert.Equal(12, Board(Run("click MainNewGameButton")).Length);

            string screen = PlayGame(out int tries);

            string row = Rows(screen, "ScoresListView").Single();
            // A row starts with the tries and then the time as mm:ss, so 125 seconds shows as
            // 02:05. The prefix 00:0 holds only for a game under ten seconds.
            Assert.StartsWith(tries + " 00:0", row);
            Assert.EndsWith("@drawable/green_border_bg", row);
            // The counter goes from 0 to 1 because the folder starts empty.
            Assert.Contains("<NumberOfGamesPlayed>1</NumberOfGamesPlayed>", Settings);
        }

        [Fact]
        public void A_wrong_pair_counts_a_try_and_turns_back_and_a_found_pair_stays_found()
        {
            Start(_data);
            Run("click MainNewGameButton");
            var faces = new char[12];
            int tries = 0;
            // Reveal fills faces and may raise tries. The returned flags mark cards already found,
            // so the three indexes below are picked among cards still in play.
            var found = Reveal(faces, ref tries);
            int first = Array.IndexOf(found, false);
            int other = Enumerable.Range(0, 12).First(i => !found[i] && faces[i] != faces[first]);
            // partner is the next card after first with the same face.
            int partner = Array.IndexOf(faces, faces[first], first + 1);

            Tap(first);
            // The trailing line break stops a count such as 1 from also matching 12.
            Assert.Contains("GameTriesText: " + (tries + 1) + "\n", Tap(other));
            // After the wait, both cards of the wrong pair are face down again.
            var board = Board(Run("wait 2000"));
            Assert.Equal("@drawable/card_back", board[first]);
            Assert.Equal("@drawable/card_back", board[other]);

            Tap(first);
            Tap(partner);
            // Matching first with partner costs the second try. Tapping the found card first again
            // leaves the count at tries + 2, so it adds no try.
            Assert.Contains("GameTriesText: " + (tries + 2) + "\n", Tap(first));
            // After the match settles, the partner no longer reads as card_back.
            Assert.Equal("_", Board(Run("wait 1700"))[partner]);
        }

        [Fact]
        public void The_sound_button_switches_the_sound_and_the_choice_is_kept()
        {
            Start(_data);
            Assert.Contains("GameSoundButton: Sound off", Run("click MainNewGameButton", "click GameSoundButton"));
            // With the sound off, turning a card plays no sound.
            Assert.DoesNotContain("sound played", Tap(0));

            // Starting again on the same folder shows that the off choice was saved.
            Start(_data);
            Assert.Contains("GameSoundButton: Sound off", Run("click MainNewGameButton"));
            Assert.Contains("GameSoundButton: Sound on", Run("click GameSoundButton"));
            // Turn_Card is the raw resource name that MediaPlayer prints when it plays.
            Assert.Contains("> sound played: Turn_Card", Tap(0));
        }

        [Fact]
        public void Swiping_the_flippers_wraps_round_and_reloads_the_list()
        {
            Start(_data);
            Run("click MainNewGameButton");
            // One easy letters game leaves exactly one row before any swipe.
            Assert.Single(Rows(PlayGame(out _), "ScoresListView"));

            // A left swipe moves the level flipper from Easy to Medium, and the list reloads empty
            // for that level.
            string medium = Run("swipe ScoreLevelViewFlipper left");
            Assert.Equal(24, Board(medium, "ScoreLevelViewFlipper").Length);
            Assert.Empty(Rows(medium, "ScoresListView"));
            // From Medium, two right swipes go to Easy and then wrap round to Hard, which has 48.
            Assert.Equal(48, Board(Run("swipe ScoreLevelViewFlipper right", "swipe ScoreLevelViewFlipper right"), "ScoreLevelViewFlipper").Length);
            // From Hard, a left swipe wraps to Easy. Swiping the type flipper then shows pictures,
            // for which no score was saved.
            string pictures = Run("swipe ScoreLevelViewFlipper left", "swipe ScoreTypeViewFlipper right");
            Assert.Contains("GameTypeImage: @drawable/game_type_pictures", pictures);
            Assert.Empty(Rows(pictures, "ScoresListView"));
        }

        [Fact]
        public void New_game_keeps_the_swiped_selection_through_a_restart_and_Menu_closes_the_scores()
        {
            Start(_data);
            // Medium and pictures chosen on the scores screen carry into the new game, which deals
            // 24 cards.
            string game = Run("click MainScoresButton", "swipe ScoreLevelViewFlipper left", "swipe ScoreTypeViewFlipper left", "click ScoresNewGameButton");
            Assert.StartsWith("[GameActivity]", game);
            Assert.Equal(24, Board(game).Length);

            Run("wait 300");
            // After a restart the scores screen still shows pictures and Medium, so the swiped
            // choice was saved.
            Start(_data);
            string scores = Run("click MainScoresButton");
            Assert.Contains("GameTypeImage: @drawable/game_type_pictures", scores);
            Assert.Equal(24, Board(scores, "ScoreLevelViewFlipper").Length);
            Assert.StartsWith("[MainActivity]", Run("click MenuButton", "back"));
            Assert.Contains("(the app has ended)", Run("back"));
        }

        [Fact]
        public void The_review_prompt_comes_at_the_fifth_game_and_once_answered_stays_away()
        {
            // With four games already played, the game below is the fifth and brings the prompt.
            SaveSettings(_data, new GameSettings { NumberOfGamesPlayed = 4 });
            Start(_data);
            Run("click MainScoresButton", "click ScoresNewGameButton");

            Assert.Contains(Review, PlayGame(out _));
            Assert.Contains(Review, Run("rotate"));
            // Cancel closes the prompt, and it stays closed across a rotation.
            Assert.DoesNotContain(Review, Run("press Cancel", "rotate"));

            Start(_data);
            // After a restart the prompt comes again, so Cancel did not count as reviewed.
            Assert.Contains(Review, Run("click MainScoresButton"));
            // OK opens the store page and stores UserReviewed, after which rotating brings no
            // prompt.
            Assert.Contains(StorePage, Run("press OK"));
            Assert.Contains("<UserReviewed>true</UserReviewed>", Settings);
            Assert.DoesNotContain(Review, Run("rotate"));
        }

        [Fact]
        public void The_banner_shows_unless_ads_are_hidden_and_its_failed_load_is_logged()
        {
            Start(_data);
            string scores = Run("click MainScoresButton");
            Assert.Contains("ScoresAdView: [ad banner]", scores);
            // The banner still shows although its load failed; the failure appears as a warning
            // log line with tag AlphabetMatch.
            Assert.Contains("> log W/AlphabetMatch: Ad failed to load, error code 2", scores);

            SaveSettings(_data, new GameSettings { HideAds = true });
            Start(_data);
            // With HideAds set, the scores screen has no ad view at all.
            Assert.DoesNotContain("ScoresAdView", Run("click MainScoresButton"));
        }
    }
}
