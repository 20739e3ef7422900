/*
 * Relays collision and trigger entries on this object to delegates that other code assigns,
 * logging each event; with no delegate assigned, only the log happens.
 */
using UnityEngine;

public class PassCollisionUp : MonoBehaviour {

  public delegate void DoOnCollisionEnter(Collision other);
  public delegate void DoOnTriggerEnter(Collider other);

  public DoOnTriggerEnter doOnTriggerEnter;
  public DoOnCollisionEnter doOnCollisionEnter;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

  void OnCollisionEnter(Collision other)
  {
    Debug.Log("Saw collision on canoe");
    if (null != doOnCollisionEnter) {
      doOnCollisionEnter(other);
    }
  }

  void OnTriggerEnter(Collider other)
  {
    Debug.Log("Saw trigger on canoe");
    if (null != doOnTriggerEnter) {
      doOnTriggerEnter(other);
    }
  }

}
