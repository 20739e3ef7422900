using UnityEngine;
using UnityEngine.SceneManagement;
using SaveLoad7gen;

/// <summary>
/// Loads the level that the active save holds, which the end of the level has just moved on.
/// </summary>
public class GoToNextLevel : MonoBehaviour
{
    public void Go()
    {
        SceneManager.LoadScene(SaveLoadGame.saveLoadGame.activeGameData.level);
    }
}
