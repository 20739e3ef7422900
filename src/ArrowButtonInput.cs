/*
 * Holds the held state of the left and right steering buttons as two flags, which another
 * component reads each physics step. The Down and Up methods suit UI press and release events, and
 * setByValue maps an analogue axis onto the same flags.
 */
using UnityEngine;

public class ArrowButtonInput : MonoBehaviour
{
    public bool leftButttonPressed = false;
    public bool rightButtonPressed = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LeftArrowUp()
    {
        leftButttonPressed = false;
    }

    public void LeftArrowDown()
    {
        leftButttonPressed = true;
    }

    public void RightArrowUp()
    {
        rightButtonPressed = false;
    }

    public void RightArrowDown()
    {
        rightButtonPressed = true;
    }

    /// <summary>
    /// Both flags are cleared first, so the sign alone decides. For example, -0.4 sets left only,
    /// 0.7 sets right only, and exactly 0 leaves both off.
    /// </summary>
    public void setByValue(float value)
    {
        leftButttonPressed = false;
        rightButtonPressed = false;

        if (value < 0)
        {
            leftButttonPressed = true;
        }
        else if (value > 0)
        {
            rightButtonPressed = true;
        }
    }
}
