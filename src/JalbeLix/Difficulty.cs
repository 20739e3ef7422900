using SaveLoad7gen;

namespace JalbeLix
{
    /// <summary>
    /// The game's difficulty; the active save keeps its name, and listeners hear of each change.
    /// </summary>
    public static class Difficulty
    {
        public enum Level { easy, medium, hard };

        public delegate void OnChangeDifficultyLevel();

        public static Level currentLevel = Level.easy;
        public static OnChangeDifficultyLevel onChangeDifficultyLevel;

        public static void SetDifficultyLevel(Level level)
        {
            currentLevel = level;
            if (SaveLoadGame.saveLoadGame != null)
            {
                SaveLoadGame.saveLoadGame.activeGameData.difficulty = level.ToString();
            }
            onChangeDifficultyLevel?.Invoke();
        }
    }
}
