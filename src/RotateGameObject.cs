using UnityEngine;

public class RotateGameObject : MonoBehaviour {

  Transform pivot;
  public float angularSpeed = 5.0f;
	// Use this for initialization
	void Start () {
    pivot = transform.Find("Pivot");
  }

	// Update is called once per frame
	void Update () {
    // Without a child named Pivot it spins in place; otherwise it orbits the pivot at angularSpeed
    // degrees per second.
    if (null == pivot) {
      transform.rotation = transform.rotation *
          Quaternion.AngleAxis(angularSpeed * Time.deltaTime, Vector3.up);
    } else {
      transform.RotateAround(pivot.position, Vector3.up,
          angularSpeed * Time.deltaTime);
    }
	}
}
