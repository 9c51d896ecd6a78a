/*
 * Tests the Patrol component on an NPC avatar. CreatePatrol builds a guard facing +Z, with one new
 * Transform for each waypoint. Visits steps the scene and records the order in which the guard
 * reaches the waypoints, which checks the loop, two-way and one-way modes. SteerInPlace strips the
 * Animator's controller so that the guard does not move. This lets the turn, speed and stop values
 * be read for a waypoint at a fixed angle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using JALVIVIK.Avatar;
using JALVIVIK.Avatar.Animation;
using Xunit;

namespace JALVIVIK.Tests
{
    public class PatrolTests : SceneTest
    {
        /// <summary>
        /// An NPC facing +Z from the origin, with a Patrol over waypoints at these points.
        /// </summary>
        private static Patrol CreatePatrol(Patrol.PatrolMode mode, params Vector3[] points)
        {
            LocoAvatar guard = CreateAvatar(CPAvatar.AIType.NPC, CreateCharacter("Guard"));
            Patrol patrol = guard.gameObject.AddComponent<Patrol>();
            patrol.mode = mode;
            // Each point becomes a new waypoint Transform, in the same order as the arguments.
            patrol.waypoints = points.Select(point =>
            {
                Transform waypoint = new GameObject("Waypoint").transform;
                waypoint.position = point;
                return waypoint;
            }).ToArray();
            return patrol;
        }

        /// <summary>
        /// Steps the scene and lists the waypoints that the character came within the distance of,
        /// on the XZ plane.
        /// </summary>
        private static string Visits(Patrol patrol, int frames)
        {
            Transform character = patrol.GetComponent<LocoAvatar>().character.transform;
            List<int> visits = new List<int>();
            for (int frame = 0; frame < frames; frame++)
            {
                Host.Step(1);
                for (int i = 0; i < patrol.waypoints.Length; i++)
                {
                    Vector3 gap = patrol.waypoints[i].position - character.position;
                    // The distance ignores height, so the waypoints at y = 2 still count. An index
                    // equal to the last one recorded is skipped, so lingering at one waypoint for
                    // several frames counts once.
                    if (Vector3.Distance(new Vector3(gap.x, 0, gap.z), Vector3.zero) < patrol.distance && (visits.Count == 0 || visits[visits.Count - 1] != i))
                    {
                        visits.Add(i);
                    }
                }
            }
            // For example, a full loop over three waypoints gives "0,1,2,0".
            return string.Join(",", visits);
        }

        [Fact]
        public void NpcPatrolsTheWaypointsInALoopAndLeavesAPlayerAlone()
        {
            Patrol patrol = CreatePatrol(Patrol.PatrolMode.LOOP, new Vector3(0, 2, 3), new Vector3(3, 2, 3), new Vector3(3, 2, 0));
            LocoAvatar guard = patrol.GetComponent<LocoAvatar>();

            // 1200 frames give the guard enough time to go round once and reach waypoint 0 again.
            Assert.Equal("0,1,2,0", Visits(patrol, 1200));

            // After the guard is switched to PLAYER with no new input, its position must stay the
            // same between the two sets of 50 frames.
            guard.SetAI(CPAvatar.AIType.PLAYER);
            Host.Step(50);
            Vector3 stopped = guard.character.transform.position;
            Host.Step(50);
            Assert.Equal(stopped, guard.character.transform.position);
        }

        [Fact]
        public void TwoWayBouncesBetweenTheEndsAndOneWayStopsAtTheLast()
        {
            Vector3[] points = { new Vector3(0, 0, 3), new Vector3(3, 0, 3), new Vector3(3, 0, 0) };
            Assert.Equal("0,1,2,1,0", Visits(CreatePatrol(Patrol.PatrolMode.TWO_WAY, points), 1600));

            // The scene is cleared before the one-way run, so that only one guard exists.
            Host.Reset();
            Patrol patrol = CreatePatrol(Patrol.PatrolMode.ONE_WAY, points);
            Assert.Equal("0,1,2", Visits(patrol, 1600));
            // Once the last waypoint is reached, the one-way patrol is expected to leave the speed
            // at 0.
            Assert.Equal(0f, patrol.GetComponent<LocoAvatar>().avatarMale.Speed);
        }

        /// <summary>
        /// Runs the patrol with the character held in place (its Animator loses the controller, so
        /// no root motion) and returns the animator it steers.
        /// </summary>
        private static LocoAnimator SteerInPlace(Patrol patrol, int frames)
        {
            Host.Step(1);
            LocoAvatar guard = patrol.GetComponent<LocoAvatar>();
            // The first step lets the avatar start before the controller is removed.
            guard.character.GetComponent<Animator>().runtimeAnimatorController = null;
            Host.Step(frames);
            return guard.avatarMale;
        }

        [Theory]
        [InlineData(5, 0, 0.5, false)]
        [InlineData(20, 0.1, 0.5, false)]
        [InlineData(-20, -0.1, 0.5, false)]
        [InlineData(50, 0.7, 0.5, false)]
        [InlineData(-50, -0.7, 0.5, false)]
        [InlineData(100, 0.7, 0.25, false)]
        [InlineData(150, 0.1, 0, true)]
        [InlineData(-150, -0.1, 0, true)]
        public void TurnAndSpeedFollowTheAngleToTheWaypoint(float angle, float direction, float speed, bool stop)
        {
            float radians = angle * Mathf.PI / 180;
            // This places the waypoint 5 units away, the given number of degrees from +Z, with
            // positive angles toward +X. For example, 50 degrees gives about (3.83, 0, 3.21).
            Vector3 ahead = new Vector3(5 * System.MathF.Sin(radians), 0, 5 * System.MathF.Cos(radians));
            // Both waypoints are at the same point, so the target stays the same for all 60
            // frames.
            LocoAnimator animator = SteerInPlace(CreatePatrol(Patrol.PatrolMode.LOOP, ahead, ahead), 60);

            // The data expects direction to share the sign of the angle. Speed should drop from
            // 0.5 to 0.25 at 100 degrees, and at 150 degrees the guard should stop with a speed of
            // 0.
            Assert.Equal(direction, animator.Direction, 2);
            Assert.Equal(speed, animator.Speed, 2);
            Assert.Equal(stop, animator.Stop);
        }

        [Fact]
        public void WaypointOverridesTheSpeedAndTheArrivalDistance()
        {
            // The first waypoint is 1.5 units ahead and has an arrival distance of 2. The test
            // expects the guard to count it as reached at once and to steer for the second
            // waypoint at that waypoint's speed of 0.3.
            Patrol patrol = CreatePatrol(Patrol.PatrolMode.LOOP, new Vector3(0, 0, 1.5f), new Vector3(0, 0, 5));
            patrol.waypoints[0].gameObject.AddComponent<Waypoint>().distance = 2;
            patrol.waypoints[1].gameObject.AddComponent<Waypoint>().speed = 0.3f;

            Assert.Equal(0.3f, SteerInPlace(patrol, 60).Speed, 2);
        }
    }
}
