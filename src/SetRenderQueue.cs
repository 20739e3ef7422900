/*
 * On Awake, assigns render queue values to the renderer's materials by index, stopping at
 * whichever array is shorter.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
    [SerializeField] protected int[] m_queues = new int[]{3000};

	protected void Awake() {
		var mats = GetComponent<Renderer>().materials;

		for (var i = 0; i < mats.Length && i < m_queues.Length; ++i) {
			mats[i].renderQueue = m_queues[i];
		}
	}
}
