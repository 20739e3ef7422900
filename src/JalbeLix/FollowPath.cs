using UnityEngine;

namespace JalbeLix
{
    /// <summary>
    /// Moves toward each waypoint in turn at speed units a second, and starts again after the last.
    /// </summary>
    public class FollowPath : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 1.0f;

        private int nextWaypoint = 0;

        void Update()
        {
            if (waypoints == null || waypoints.Length == 0)
                return;

            Vector3 target = waypoints[nextWaypoint].position;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, target) < 0.001f)
                nextWaypoint = (nextWaypoint + 1) % waypoints.Length;
        }
    }
}
