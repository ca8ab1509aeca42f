using Quavivel.AlphabetMatch.Model;

namespace Quavivel.AlphabetMatch.DataAccess
{
    /// <summary>
    /// One GameSettings for the whole app, loaded the first time it is asked for, so a change made
    /// through one view model is what the next screen reads.
    /// </summary>
    static class GameSettingsCache
    {
        private static GameSettings _gameSettings;

        internal static GameSettings GetGameSettings()
        {
            return LoadGameSettingsAsync();
        }

        internal static GameSettings LoadGameSettingsAsync()
        {
            if (_gameSettings == null)
            {
                _gameSettings = DataAccessHelper.LoadGameSettingsAsync();
            }
            return _gameSettings;
        }
    }
}
