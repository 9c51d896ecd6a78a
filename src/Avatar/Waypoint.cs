/*
 * Marks a patrol point whose speed and arrival distance replace Patrol's defaults; it is drawn as
 * an editor icon.
 */
using UnityEngine;

namespace JALVIVIK.Avatar
{
    public class Waypoint : MonoBehaviour
    {
        public float speed = 0;
        public float distance = 0;

        void OnDrawGizmos()
        {
            Gizmos.DrawIcon(transform.position, "JALVIVIK/cp-logo.png", true);
        }
    }
}
