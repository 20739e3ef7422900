/*
 * Sets the speed of the FollowPath component on the same object from one of three inspector values
 * each time the difficulty-change event fires. It subscribes to that event in Start and
 * unsubscribes in OnDestroy.
 */
using UnityEngine;
using JalbeLix;

public class Buoy : MonoBehaviour
{
    public float easySpeed;
    public float mediumSpeed;
    public float hardSpeed;

    private FollowPath followPath;

    void Start()
    {
        followPath = GetComponent<FollowPath>();
        Difficulty.onChangeDifficultyLevel += ChangedDifficulty;
    }

    void Update()
    {

    }

    void ChangedDifficulty()
    {
        if (followPath == null)
            return;

        // Levels not listed here leave the current speed unchanged, and an object without
        // FollowPath is skipped.
        switch (Difficulty.currentLevel)
        {
            case Difficulty.Level.easy:
                followPath.speed = easySpeed;
                break;
            case Difficulty.Level.medium:
                followPath.speed = mediumSpeed;
                break;
            case Difficulty.Level.hard:
                followPath.speed = hardSpeed;
                break;
        }
    }

    void OnDestroy()
    {
        Difficulty.onChangeDifficultyLevel -= ChangedDifficulty;
    }
}
