/*
 * A collectible that, on its first hit, hides its mesh, collider, badges and model and returns how
 * many power-ups it grants. It records itself in a list shared by all power-ups so ResetAll can
 * restore each one, showing the second badge only when it grants more than one. A one-second timer
 * in Update sets cleared but changes nothing on screen.
 */
using System.Collections.Generic;
using UnityEngine;
using _velleTo.Scripts;

public class PowerUp : MonoBehaviour {

  public int numberOfPowerUps = 1;
  private float clearEndTime = 1.0f;

  bool clearing = false;
  bool cleared = false;
	float clearElapsedTime = 0;
  bool wasHit = false;
  static List<PowerUp> clearedPowerUps = new List<PowerUp>();
  HaltObjects haltObjects;
  BoxCollider boxCollider;
  public GameObject powerUp;
  public SkinnedMeshRenderer mesh;
  public GameObject powerUpBadge;
  public GameObject powerUpBadge2;
  public bool WasHit { get { return wasHit; } }
  public string shortDescription;

  // Use this for initialization
  void Start() {
    haltObjects = GetComponent<HaltObjects>();
    boxCollider = GetComponent<BoxCollider>();
    // With a count of 1 or less, the second badge is hidden; Reset applies the same rule.
    if (1 >= numberOfPowerUps)
    {
      powerUpBadge2.SetActive(false);
    }
  }
  
  // Update is called once per frame
	void Update () {

    if (!clearing || cleared) {
      return;
    }
    clearElapsedTime += Time.deltaTime;
    // frac reaches 1 after clearEndTime seconds, 1.0 s here.
    float frac = clearElapsedTime / clearEndTime;
    if (frac >= 1) {
      cleared = true;
      clearing = false;
      return;
    }
  }

  public int ExecutePowerUp() {
    // A repeated hit returns 0, so the caller's tally grows only once per pickup; a first hit with
    // numberOfPowerUps of 2 returns 2.
    if (wasHit) {
      return 0;
    }
    Debug.Log("Power up hit.");
    clearing = true;
    wasHit = true;
    clearedPowerUps.Add(this);
    if (null != mesh)
    {
      mesh.enabled = false;
    }
    if (null != boxCollider)
    {
      // With the collider off, the power-up cannot be hit again until Reset.
      boxCollider.enabled = false;
    }
    if (null != powerUpBadge)
    {
      powerUpBadge.SetActive(false);
    }
    if (null != powerUpBadge2)
    {
      powerUpBadge2.SetActive(false);
    }
    if (null != powerUp)
    {
      powerUp.SetActive(false);
    }
    if (null != haltObjects) {
      haltObjects.Halt();
    }

    return numberOfPowerUps;
  }

  void Reset() {
    if (wasHit == false) {
      return;
    }
    wasHit = false;
    clearing = false;
    cleared = false;
    clearElapsedTime = 0;
    if (null != mesh)
    {
      mesh.enabled = true;
    }
    if (null != boxCollider)
    {
      boxCollider.enabled = true;
    }
    if (null != powerUpBadge)
    {
      powerUpBadge.SetActive(true);
    }
    if (null != powerUpBadge2)
    {
      powerUpBadge2.SetActive(1 < numberOfPowerUps);
    }
    if (null != powerUp)
    {
      powerUp.SetActive(true);
    }
  }

  public static void ResetAll() {
    clearedPowerUps.ForEach((obs) => obs.Reset());
    clearedPowerUps.Clear();
  }

  public static void ClearePowerUpList() {
    // Empties the list without restoring anything, so hidden power-ups stay hidden.
    clearedPowerUps.Clear();
  }

}
