/*
 * Animates a counter through the attached mesh's material, blending a float from a start integer
 * to a random target and writing it to the shader with a roll exponent. Start takes the material
 * and seeds the first round. Update advances the blend, then waits pauseDuration seconds before
 * InitNextRound starts from where the last round ended. If there is no material, nothing runs.
 */
using UnityEngine;
using TMPro;

public class CounterExample : MonoBehaviour
{
    private const float pauseDuration = 1f;
    public int maxValue;

    [Header("Blending Speed")]
    public float minSpeed = 0.2f;
    public float maxSpeed = 10.0f;

    [Header("Roll Exponent")]
    public float minRollExponent = 0.4f;
    public float maxRollExponent = 0.5f;

    private Mesh mesh;
    private Material material;
    private int startValue;
    private int targetValue;
    private float currentValue;
    private bool isTargetValueReached;

    private bool isPaused;

    private float blendAmount;

    
    private float pauseStartTime;
    

    /// <summary>
    /// Mathf.Lerp clamps, so currentValue ends a round exactly on the old target and the cast keeps
    /// it. The increment below can raise the target to maxValue, which Random.Range itself
    /// excludes.
    /// </summary>
    private void InitNextRound()
    {
        // set new start value oder old target value
        startValue = (int)currentValue;
        // set new target value
        targetValue = Random.Range(0, maxValue);

        
        // avoid division by zero
        if (startValue == targetValue)
        {
            targetValue++;
        }
        
        // reset bools
        isTargetValueReached = false;
        
        // reset blend helper
        blendAmount = 0;
        isPaused = false;
    }

    void Start()
    {
        material = gameObject.GetComponent<MeshRenderer>().material;

        if (material != null)
        {
            // set up start value
            currentValue = Random.Range(0, maxValue);
            
            InitNextRound();
        }
    }

    void Update()
    {
        // calc speed by the (float) distance of current value to target value
        float t = 1.0f - Mathf.Abs(Mathf.InverseLerp(startValue, targetValue, currentValue) - 0.5f) * 2.0f;
        float speed = Mathf.Lerp(minSpeed, maxSpeed, t);

        // calc rolling variety
        float a = Mathf.Clamp(Mathf.Abs(startValue - currentValue) / 10f, 0, 1);
        a *= Mathf.Clamp(Mathf.Abs(targetValue - currentValue) / 10f, 0, 1);
        float rollingVariety = Mathf.Lerp(maxRollExponent, minRollExponent, a);

        if (material != null)
        {
            if (!isTargetValueReached)
            {
                // Dividing by the distance makes speed units per second: a speed of 10 over a
                // distance of 20 adds 0.5 per second.
                blendAmount += Time.deltaTime * (speed / Mathf.Abs(startValue - targetValue));
                currentValue = Mathf.Lerp(startValue, targetValue, blendAmount);
                
                material.SetFloat("_Amount", currentValue);
                material.SetFloat("_Rollexponent", rollingVariety);
                
                if (blendAmount >= 1f)
                {
                    isTargetValueReached = true;

                }
            }
            else
            {
                if(!isPaused)
                {
                    isPaused = true;
                    // The pause start is recorded only once per round.
                    pauseStartTime = Time.timeSinceLevelLoad;
                }
                else if (Time.timeSinceLevelLoad - pauseStartTime >= pauseDuration)
                {
                    InitNextRound();
                }
            }
        }
    }
}
