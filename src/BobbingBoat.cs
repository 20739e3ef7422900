/*
 * Each frame, sets the object's height and tilt from game time so it rocks gently about a fixed
 * waterline.
 */
using UnityEngine;

public class BobbingBoat : MonoBehaviour
{
    void Update()
    {
        Vector3 position = this.transform.position;

        // The height swings between -0.21 and -0.09, whatever y the object had before.
        position.y = (Mathf.Cos(Time.time) * 0.06f) - 0.15f;

        this.transform.position = position;

        Vector3 eulerAngles = this.transform.eulerAngles;

        eulerAngles.x = Mathf.Sin(Time.time) * 5f;
        eulerAngles.z = Mathf.Sin(Time.time * 0.8f) * 5f;

        this.transform.eulerAngles = eulerAngles;
    }
}
