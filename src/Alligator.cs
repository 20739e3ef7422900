/*
 * Controls an alligator that follows a path. Whenever the difficulty level changes, it sets the
 * speed of the FollowPath component on the same object from one of three inspector values. When
 * the alligator is hit, it plays the death animation on a child Animation. When the level is
 * reset, it stops all child animations. Start subscribes to both events, and OnDestroy removes the
 * difficulty handler.
 */
using UnityEngine;
using JalbeLix;

public class Alligator : MonoBehaviour
{
    public float easySpeed;
    public float mediumSpeed;
    public float hardSpeed;
    public ResetLevel resetLevel;

    private FollowPath followPath;

    void Start()
    {
        followPath = GetComponent<FollowPath>();
        Difficulty.onChangeDifficultyLevel += ChangedDifficulty;
        if (resetLevel)
            resetLevel.onResetLevel += ResetAlligator;
    }

    void ChangedDifficulty()
    {
        // If the object has no FollowPath, the handler returns without changing anything.
        if (followPath == null)
            return;

        // Levels not listed here leave the current speed unchanged.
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

    public void Die()
    {
        GetComponentInChildren<Animation>().Play("alligator_die");
    }

    void ResetAlligator()
    {
        GetComponentInChildren<Animation>().Play(PlayMode.StopAll);
        Debug.Log("Called ResetAlligator");
    }

    void OnDestroy()
    {
        Difficulty.onChangeDifficultyLevel -= ChangedDifficulty;
    }
}
