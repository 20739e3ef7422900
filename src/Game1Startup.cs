using UnityEngine;
using JalbeLix;
using SaveLoad7gen;

/// <summary>
/// Starts the level: takes the difficulty from the active save and lets the canoe go.
/// </summary>
public class Game1Startup : MonoBehaviour
{
    void Start()
    {
        SaveLoadGame saveLoadGame = SaveLoadGame.saveLoadGame;
        if (saveLoadGame != null && System.Enum.TryParse(saveLoadGame.activeGameData.difficulty, true, out Difficulty.Level level))
        {
            Difficulty.SetDifficultyLevel(level);
        }
        CanoeDodgingController.StartGame();
    }

    /// <summary>
    /// The level number that the player sees, counted from 1.
    /// </summary>
    public static int CurrentUserLevel()
    {
        if (SaveLoadGame.saveLoadGame == null)
            return 1;
        return SaveLoadGame.LevelNumberFor(SaveLoadGame.saveLoadGame.activeGameData.level) + 1;
    }
}
