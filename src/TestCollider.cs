using UnityEngine;

/// <summary>
/// Moves at a fixed velocity each frame and logs trigger entries, for checking colliders.
/// </summary>
public class TestCollider : MonoBehaviour
{
    public Vector3 velocity = new Vector3(0,0,0.1f);

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = transform.position + Time.deltaTime*velocity;        
    }

    void OnTriggerEnter(Collider other) {
        Debug.Log("Saw trigger enter");
    }
}
