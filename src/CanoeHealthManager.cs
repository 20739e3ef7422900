/*
 * Keeps the canoe's health as a count from 0 to 6 and shows it in six Image slots by enabling the
 * first N. A static Manager reference, set in Start, lets the canoe controller reduce health on
 * hits, restore it on restarts and power-ups, and read HealthLevel to detect 0.
 */
using UnityEngine;
using UnityEngine.UI;

using CartoonFX;


public class CanoeHealthManager : MonoBehaviour
{
	private int healthLevel;

	public Image healthImage1;
	public Image healthImage2;
	public Image healthImage3;
	public Image healthImage4;
	public Image healthImage5;
	public Image healthImage6;

	public CFXR_Effect healthPanelEffect;

    public AudioClip reduceHealthSound;
    public AudioSource audioSource;

    private static CanoeHealthManager manager;

    public static CanoeHealthManager Manager { get { return manager; } }
    public int HealthLevel { get { return healthLevel; } }

    // Start is called before the first frame update
    void Start()
    {
        // Health starts at 3, which leaves slots 4 to 6 for power-ups.
        manager = this;
        healthLevel = 3;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RestoreHealth()
	{
		// Levels 0 to 3 return to 3, while 4 to 6 jump to 6. For example, 1 becomes 3 and 5
		// becomes 6.
		if (healthLevel <= 3)
			SetHealthLevel(3);
		else
			SetHealthLevel(6);
	}

	public void PowerUpHealth()
	{
		SetHealthLevel(6);
	}

	public void ReduceHealth()
	{
		// Health never drops below 0; a call at 0 changes neither the value nor the images.
		if (healthLevel > 0)
		{
            healthLevel--;
			SetHealthLevel(healthLevel);
		}
	}

	public void SetHealthLevel(int newLevel)
	{
		// Level N enables images 1 to N and disables the rest, so level 4 shows four slots.
		healthLevel = newLevel;

		switch (healthLevel)
		{
			case 0:
				healthImage1.enabled = false;
				healthImage2.enabled = false;
				healthImage3.enabled = false;
				healthImage4.enabled = false;
				healthImage5.enabled = false;
				healthImage6.enabled = false;
				break;
			case 1:
				healthImage1.enabled = true;
				healthImage2.enabled = false;
				healthImage3.enabled = false;
				healthImage4.enabled = false;
				healthImage5.enabled = false;
				healthImage6.enabled = false;
				break;
			case 2:
				healthImage1.enabled = true;
				healthImage2.enabled = true;
				healthImage3.enabled = false;
				healthImage4.enabled = false;
				healthImage5.enabled = false;
				healthImage6.enabled = false;
				break;
			case 3:
				healthImage1.enabled = true;
				healthImage2.enabled = true;
				healthImage3.enabled = true;
				healthImage4.enabled = false;
				healthImage5.enabled = false;
				healthImage6.enabled = false;
				break;
			case 4:
				healthImage1.enabled = true;
				healthImage2.enabled = true;
				healthImage3.enabled = true;
				healthImage4.enabled = true;
				healthImage5.enabled = false;
				healthImage6.enabled = false;
				break;
			case 5:
				healthImage1.enabled = true;
				healthImage2.enabled = true;
				healthImage3.enabled = true;
				healthImage4.enabled = true;
				healthImage5.enabled = true;
				healthImage6.enabled = false;
				break;
			case 6:
				healthImage1.enabled = true;
				healthImage2.enabled = true;
				healthImage3.enabled = true;
				healthImage4.enabled = true;
				healthImage5.enabled = true;
				healthImage6.enabled = true;
				break;
			// A value outside 0 to 6 is still stored in healthLevel, but the images keep their
			// previous state.
			default:
				Debug.LogError("healthLevel has illegal value: " + healthLevel);
				break;
		}
	}
}
