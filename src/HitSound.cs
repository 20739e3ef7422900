using UnityEngine;

/// <summary>
/// The sounds an obstacle makes when struck; each hit plays one of them at random.
/// </summary>
public class HitSound : MonoBehaviour
{
    public AudioClip[] clips;

    public AudioClip GetClip()
    {
        return clips[Random.Range(0, clips.Length)];
    }
}
