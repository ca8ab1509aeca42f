using Android.Runtime;
using Quavivel.AlphabetMatch.DataAccess;
using Quavivel.AlphabetMatch.Model;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

// The host and the app's caches are one a process, as on a phone: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlphabetMatch.Tests
{
    /// <summary>Drives the app through the device's host and reads its screen.</summary>
    static class Phone
    {
        // A test runs on a pool thread that a wait blocks; the phone's timers need free ones.
        static Phone() => ThreadPool.SetMinThreads(8, 8);

        public static string NewDataFolder() =>
            Host.DataDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "alphabetmatch-" + Guid.NewGuid())).FullName;

        /// <summary>Starts the app afresh, as a new process.</summary>
        public static string Start(string data) => Host.Start(Path.Combine(AppContext.BaseDirectory, "AlphabetMatch.dll"), data);

        public static string Run(params string[] commands) => commands.Select(Host.Run).ToList().Last();

        /// <summary>Settings as an earlier run would have left them.</summary>
        public static void SaveSettings(string data, GameSettings settings)
        {
            Host.DataDir = data;
            DataAccessHelper.SaveGameSettingsAsync(settings);
        }

        public static string Tap(int card) => Host.Run("tap GameBoardFrame " + card);

        /// <summary>What the screen shows under a view: a list's items, a grid's lines.</summary>
        public static string[] Rows(string screen, string view) =>
            screen.Split('\n').SkipWhile(l => l != view + ":").Skip(1).TakeWhile(l => l.StartsWith("  ")).Select(l => l.Trim()).ToArray();

        public static string[] Board(string screen, string view = "GameBoardFrame") => Rows(screen, view).SelectMany(l => l.Split(' ')).ToArray();

        /// <summary>Turns the cards two by two and reads their letters; true where a pair was found.</summary>
        public static bool[] Reveal(char[] faces, ref int tries)
        {
            var found = new bool[faces.Length];
            for (int i = 0; i < faces.Length; i++)
            {
                string screen = Tap(i);
                tries += i % 2;
                if (!screen.StartsWith("[GameActivity]"))
                    return null;
                // A letter card shows its letter, a picture card @drawable/letter_x.
                faces[i] = char.ToUpper(Board(screen)[i].Last());
                if (i % 2 == 1)
                    found[i] = found[i - 1] = faces[i] == faces[i - 1];
            }
            return found;
        }

        /// <summary>Plays the game on the screen to its end and gives the screen after it.</summary>
        public static string PlayGame(out int tries)
        {
            var faces = new char[Board(Run("show")).Length];
            tries = 0;
            var found = Reveal(faces, ref tries);
            for (int i = 0; found != null && i < faces.Length; i++)
            {
                if (!found[i])
                {
                    int partner = Array.IndexOf(faces, faces[i], i + 1);
                    Tap(i);
                    Tap(partner);
                    tries++;
                    found[partner] = true;
                }
            }
            return Run("show");
        }
    }
}
