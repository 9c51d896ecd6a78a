/*
 * Walks an NPC LocoAvatar through a list of waypoints by writing Speed, Stop and Direction into
 * the enabled LocoAnimator instead of moving the transform. Each Update first advances the target
 * once the character is within the arrival distance on the horizontal plane. It then measures the
 * signed yaw from the character's facing to the target and maps that angle to a turn value and a
 * speed. ResetAnimator finds the enabled animator and retunes it, and Update repeats that whenever
 * the bound one is missing or disabled. A Waypoint component on a target replaces the default
 * speed and arrival distance.
 */
using UnityEngine;
using System;
using JALVIVIK.Avatar.Animation;

namespace JALVIVIK.Avatar
{
    public class Patrol : MonoBehaviour
    {
        /// <summary>
        /// Index into waypoints of the point being approached; it starts at 0.
        /// </summary>
        private int target;
        private LocoAvatar npc;

        public enum PatrolMode
        {
            ONE_WAY = 0,
            TWO_WAY = 1,
            LOOP = 2
        }

        /// <summary>
        /// Defaults for waypoints that have no Waypoint component.
        /// </summary>
        public float	speed = 0.5f;
        public float	distance = 1.0f;
        public PatrolMode mode = PatrolMode.LOOP;
        public Transform[] waypoints;

        /// <summary>
        /// Step for TWO_WAY, either +1 or -1.
        /// </summary>
        private int	dir = 1;
        private LocoAnimator locoAnimator;

        public void ResetAnimator()
        {
            // If several LocoAnimators are enabled, the last one wins. BindAnimator reuses the
            // Animator it already holds and throws while that is still null.
            foreach (LocoAnimator c in this.gameObject.GetComponents<LocoAnimator>())
            {
                if (c.enabled)
                {
                    locoAnimator = c;
                    locoAnimator.BindAnimator(c.animator);
                    locoAnimator.smoothData = true;

                    // These tuning values replace the inspector values on every rebind.
                    locoAnimator.speedSensitivity = 0.05f;
                    locoAnimator.directionSensitivity = 0.1f;
                    locoAnimator.strafeSensitivity = 0.05f;
                    locoAnimator.directionDump = 0.01f;
                }
            }
        }

        void Start()
        {
            npc = GetComponent<LocoAvatar>();

            if (npc == null)
            {
                throw new System.ArgumentNullException("Missing NPC in " + this.name + ", the AI gameObject needs to have NPC component!");
            }

            ResetAnimator();
        }

        void OnEnable()
        {
            ResetAnimator();
        }

        void Update()
        {
            // Start may have run before any animator was enabled, and SetType may have disabled the
            // bound one; rebind each frame until an enabled one is found.
            if (locoAnimator == null || !locoAnimator.enabled)
            {
                ResetAnimator();
            }
            //Ignore the Player tag
            if (npc.aiType != CPAvatar.AIType.NPC || locoAnimator==null)
            {
                return;
            }

            // waypoints must be non-empty, since target is used as an index directly.
            Waypoint waypoint = waypoints[target].GetComponent<Waypoint>();
            float targetSpeed = waypoint != null ? waypoint.speed : speed;

            // Height is ignored. A waypoint 1.5 units above but 0.5 units away horizontally counts
            // as reached with distance 1.
            if (Vector3.Distance(new Vector3(waypoints[target].transform.position.x, 0.0f, waypoints[target].transform.position.z), new Vector3(npc.character.transform.position.x, 0.0f, npc.character.transform.position.z)) < (waypoints[target].GetComponent<Waypoint>() != null ? waypoints[target].GetComponent<Waypoint>().distance : distance))
            {
                // At the last ONE_WAY point, steering stops. The Speed setter ramps toward 0 by
                // speedSensitivity each frame rather than stopping at once.
                if (mode == PatrolMode.ONE_WAY && target == waypoints.Length - 1)
                {
                    locoAnimator.Speed = 0.0f;
                    return;
                }

                NextTarget();
            }

            Vector3 moveDirection = waypoints[target].transform.position - npc.character.transform.position;

            // Rotate towards the target.
            Quaternion targetRotation = Quaternion.LookRotation(moveDirection);
            // Signed yaw in degrees from -180 to 180; it is positive when the target lies to the
            // character's right.
            float angle = GetSignedAngle(npc.character.transform.rotation, targetRotation);
            //------Process the direction value-------------
            float directionValue=0.0f;
            // Within plus or minus 7 degrees, turning is 0. For example, 20 gives 0.1, 45 gives
            // 0.7, -10 gives -0.1 and -30 gives -0.1.
            if (angle > 7.0f && angle < 30.0f)
            {
                directionValue = 0.1f;
            }
            else if (angle >= 30.0f && angle <= 180.0f)
            {
                directionValue = 0.7f;
            }
            else if (angle < -7.0f && angle >= -30.0f)
            {
                directionValue = -0.1f;
            }
            else if (angle < -30.0f && angle >= -180.0f)
            {
                directionValue = -0.7f;
            }
            else
            {
                directionValue = 0.0f;
            }

            //-------------Process the speed value----------
            if (angle > 120.0f || angle < -120.0f)
            {
                locoAnimator.Speed = 0.0f;
                locoAnimator.Stop = true;
                if (angle < -120.0f)
                {
                    directionValue = -1.0f;
                }else{
                    directionValue = 1.0f;
                }
            }
            else if (angle > 80.0f || angle < -80.0f)
            {
                locoAnimator.Speed = targetSpeed/2;
                locoAnimator.Stop = false;
            }
            else
            {
                locoAnimator.Stop = false;
                locoAnimator.Speed = targetSpeed;
            }

            // The value moves 20% of the gap each frame, and the Direction setter then caps the
            // step. From 0 toward 0.7, Lerp gives 0.14, which the 0.1 sensitivity reduces to 0.1.
            locoAnimator.Direction = Mathf.Lerp(locoAnimator.Direction, directionValue, 0.2f);
        }

        private void NextTarget()
        {
            // With one waypoint the target stays on it; TWO_WAY would otherwise go out of range.
            if (waypoints.Length < 2)
            {
                // With a single waypoint the target stays on it.
                Debug.LogError("You must provide at leaste 2 waypoints in " + name);
                return;
            }

            if (mode == PatrolMode.LOOP)
            {
                target++;
                if (target == waypoints.Length)
                {
                    target = 0;
                }
            }
            else if (mode == PatrolMode.TWO_WAY)
            {
                // Bounces between the ends. With 3 points, target 2 and dir 1 becomes 3, which
                // resets to 1 with dir -1; later -1 becomes 1 again with dir 1.
                target += dir;
                if (target == waypoints.Length)
                {
                    target = waypoints.Length - 2;
                    dir = -1;
                }
                if (target == -1)
                {
                    target = 1;
                    dir = 1;
                }
            }

            if (mode == PatrolMode.ONE_WAY && target < waypoints.Length - 1)
            {
                target++;
            }
        }

        /// <summary>
        /// Compares only horizontal headings taken from each rotation's forward vector. DeltaAngle
        /// wraps the difference into -180 to 180.
        /// </summary>
        float GetSignedAngle(Quaternion q1, Quaternion q2)
        {
            Vector3 v1 = q1 * Vector3.forward;
            Vector3 v2 = q2 * Vector3.forward;
            float angle1 = Mathf.Atan2(v1.x, v1.z) * 180 / Mathf.PI;
            float angle2 = Mathf.Atan2(v2.x, v2.z) * 180 / Mathf.PI;
            return Mathf.DeltaAngle(angle1, angle2);
        }
    }
}
