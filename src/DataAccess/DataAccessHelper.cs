using Quavivel.AlphabetMatch.Model;
using System.IO;
using System.Runtime.Serialization;

namespace Quavivel.AlphabetMatch.DataAccess
{
    /// <summary>
    /// Reads and writes the app's files in its private folder. The calls finish their work before
    /// they return.
    /// </summary>
    static class DataAccessHelper
    {
        private const string GameSettingsFileName = "GameSettings.xml";
        private static readonly object FileLock = new object();

        internal static void SaveGameSettingsAsync(GameSettings gameSettings)
        {
            Write(GameSettingsFileName, gameSettings);
        }

        /// <summary>
        /// New settings when none were saved yet.
        /// </summary>
        internal static GameSettings LoadGameSettingsAsync()
        {
            return Read<GameSettings>(GameSettingsFileName) ?? new GameSettings();
        }

        internal static void Write<T>(string fileName, T data)
        {
            // Saves may come from a worker thread and from the UI thread at once.
            lock (FileLock)
            {
                using (var stream = File.Create(GetPath(fileName)))
                {
                    new DataContractSerializer(typeof(T)).WriteObject(stream, data);
                }
            }
        }

        /// <summary>
        /// Null when the file does not exist.
        /// </summary>
        internal static T Read<T>(string fileName) where T : class
        {
            string path = GetPath(fileName);
            if (!File.Exists(path))
            {
                return null;
            }
            using (var stream = File.OpenRead(path))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }

        private static string GetPath(string fileName)
        {
            return Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, fileName);
        }
    }
}
