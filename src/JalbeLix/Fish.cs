using UnityEngine;

namespace JalbeLix
{
    /// <summary>
    /// A fish that swims along its path; speedUp, set per difficulty, multiplies its own speed.
    /// </summary>
    public class Fish : MonoBehaviour
    {
        public static float speedUp = 1;

        public string fishName;
        public float swimSpeed = 1.0f;

        private FollowPath followPath;

        void Awake()
        {
            followPath = GetComponent<FollowPath>();
        }

        void Update()
        {
            if (followPath != null)
                followPath.speed = swimSpeed * speedUp;
        }

        public string FishName()
        {
            return fishName;
        }
    }
}
