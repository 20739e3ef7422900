using UnityEngine;
using JalbeLix;

/// <summary>
/// Stops its object moving along its path, as when it is struck or collected.
/// </summary>
public class HaltObjects : MonoBehaviour
{
    public void Halt()
    {
        FollowPath followPath = GetComponent<FollowPath>();
        if (followPath != null)
            followPath.enabled = false;
    }
}
