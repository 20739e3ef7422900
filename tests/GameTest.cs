// The tests' shared start: an empty world, the game's statics as a fresh start leaves them, and
// a new save folder; then the example's own scenes, driven with the player's input lines.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using JalbeLix;
using SaveLoad7gen;
using _velleTo.Scripts;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "canoe-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        EngineLoop.Clear();
        CanoeDodgingController.Freeze = true;
        NavigableObject.activeNavigableObject = null;
        Difficulty.currentLevel = Difficulty.Level.easy;
        Difficulty.onChangeDifficultyLevel = null;
        DifficultyToggle.enableDifficultyToggle = false;
        SoundPreferences.muteAllSound = SoundPreferences.muteBackgroundMusic = false;
        AudioListener.volume = 1;
        StartGameDialog.forceLevel = 0;
        Scenes.resetLevel.ClearResetHandler();
        Obstacle.ClearSunkObstacleList();
        PowerUp.ClearePowerUpList();
        Application.persistentDataPath = saveFolder;
    }

    public void Dispose()
    {
        EngineLoop.Clear();
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }

    /// <summary>Plays the player's input lines, as the example reads them.</summary>
    protected static void Play(params string[] lines)
    {
        foreach (var line in lines) Program.Play(line);
    }

    protected static string Screen { get { return Program.Screen(); } }
    protected static string SceneName { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>From the splash through a new game in slot 1 into the first level.</summary>
    protected static void StartNewGame(string player = "Player 1", string difficulty = "Easy")
    {
        Program.Start();
        Play("wait 5", "click Slot 1", "click " + player, "click " + difficulty, "click OK");
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static Transform Canoe { get { return CanoeDodgingController.Controller.transform.Find("Canoe with Oarsman"); } }
}
