using UnityEngine;
using JALVIVIK.Avatar;

namespace JALVIVIK.AvatarDemo
{
    /// <summary>
    /// This FollowCam class simply define how the camera track a target
    /// View this class as a "Reference Implementation" and feel free to change it
    /// </summary>
    public class FollowCam : MonoBehaviour
    {
        public Vector3 distance;
        /// <summary>
        /// Set from outside through SetTarget; Start runs before that call can happen, so the error
        /// can be logged even when a target follows.
        /// </summary>
        private Transform target;

        void Start()
        {
            if (target == null)
            {
                Debug.LogError("No target found:" + gameObject.name);
            }
        }

        /// <summary>
        /// Sets the target.
        /// </summary>
        public void SetTarget(Transform target)
        {
            this.target = target;
        }

        void LateUpdate()
        {
            // Fixed world offset, so the camera does not rotate with the target.
            transform.position = target.position + distance;

            //Look at the target
            transform.LookAt(target);
        }
    }
}
