/*
 * Sinks an obstacle 10 units straight down over one second the first time it is struck, and
 * records it in a list shared by all obstacles. Update moves it along the way each frame until it
 * reaches the end point. ResetAll raises every recorded obstacle back to the position it held when
 * struck and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Obstacle : MonoBehaviour {

  private float sinkDepth = 10;
  private float sinkEndTime = 1.0f;

  bool sinking = false;
  bool sunk = false;
  Vector3 startSinkPosition;
  Vector3 endSinkPosition;
	float sinkElapsedTime = 0;
  bool wasHit = false;
  /// <summary>
  /// An obstacle is added at most once per hit, because Sink returns early while wasHit is set.
  /// </summary>
  static List<Obstacle> sunkObstacles = new List<Obstacle>();
  HaltObjects haltObjects;
  public bool WasHit { get { return wasHit; } }
  public string shortDescription;

  // Use this for initialization
  void Start () {
    haltObjects = GetComponent<HaltObjects>();
	}
  
	// Update is called once per frame
	void Update () {

    if (!sinking || sunk) {
      return;
    }
    sinkElapsedTime += Time.deltaTime;
    // After 0.25 s, frac is 0.25, so the obstacle sits 2.5 units below its start.
    float frac = sinkElapsedTime / sinkEndTime;
    if (frac >= 1) {
      // The last frame snaps exactly to the end point; sunk then stops all further Update work.
      this.transform.position = endSinkPosition;
      sunk = true;
      sinking = false;
      return;
    }
    this.transform.position = Vector3.Lerp(startSinkPosition, endSinkPosition,
        frac);
	}

  /// <summary>
  /// Returns true if the obstacle was already hit and does nothing more; returns false on the first
  /// hit.
  /// </summary>
  public bool Sink() {
    if (wasHit) {
      return true;
    }
    startSinkPosition = this.transform.position;
    endSinkPosition = startSinkPosition - new Vector3(0f, sinkDepth, 0f);
    sinking = true;
    wasHit = true;
    sunkObstacles.Add(this);
    if (null != haltObjects) {
      haltObjects.Halt();
    }
    return false;
  }

  void Reset() {
    if (wasHit == false) {
      return;
    }
    wasHit = false;
    sinking = false;
    sunk = false;
    this.transform.position = startSinkPosition;
    sinkElapsedTime = 0;
  }

  public static void ResetAll() {
    sunkObstacles.ForEach((obs) => obs.Reset());
    sunkObstacles.Clear();
  }

  public static void ClearSunkObstacleList() {
    // Empties the list without raising anything, so obstacles already sunk stay down and ResetAll
    // no longer restores them.
    sunkObstacles.Clear();
  }


}
