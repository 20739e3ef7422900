/*
 * Counts down effectDuration from each enable, then stops the particle system along with its
 * children and disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    float d;

    void OnEnable()
    {
        d = effectDuration;
    }

    void Update()
    {
        // After d reaches zero or below, this check fails, so the stop runs once per enable.
        if (d > 0f)
        {
            d -= Time.deltaTime;
            if (d <= 0f)
            {
                GetComponent<ParticleSystem>().Stop(true);

                CFX_Demo_Translate demo = gameObject.GetComponent<CFX_Demo_Translate>();
                if (demo != null)
                    demo.enabled = false;
            }
        }
    }
}
