using System;
using UnityEngine;
using JALVIVIK.Avatar;

namespace JALVIVIK.Example
{
    /// <summary>
    /// Plays the demo scene as Unity's player would, with scripted input in place of a person.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            DemoScene scene = new DemoScene();
            var script = new (float until, string action, float vertical, float horizontal, float strafe, float fire1)[]
            {
                (2f, "walk forward", 1, 0, 0, 0),
                (3.5f, "run with Fire1", 1, 0, 0, 1),
                (6f, "let go of Fire1", 1, 0, 0, 0),
                (8f, "turn", 0.5f, 1, 0, 0),
                (11f, "strafe", 0, 0, 1, 0)
            };
            int phase = -1;
            bool atDoor = false;

            for (int frame = 1; frame * Time.deltaTime <= script[script.Length - 1].until; frame++)
            {
                float time = frame * Time.deltaTime;
                if (phase < 0 || time > script[phase].until)
                {
                    phase++;
                    Console.WriteLine("-- " + script[phase].action);
                    Host.SetAxis(LocoAvatar.moveAxis, script[phase].vertical);
                    Host.SetAxis(LocoAvatar.turnAxis, script[phase].horizontal);
                    Host.SetAxis(LocoAvatar.strafeAxis, script[phase].strafe);
                    Host.SetAxis(LocoAvatar.runButton, script[phase].fire1);
                }
                if (frame == 150)
                {
                    Console.WriteLine("-- click \"Next camera\"");
                    Host.Click("Next camera");
                }

                Host.Step(1);

                // The physics engine's part: the door's trigger meets the character's collider.
                Transform character = scene.player.character.transform;
                bool nearDoor = Vector3.Distance(character.position, scene.door.transform.position) < 1;
                if (nearDoor && !atDoor)
                {
                    scene.door.gameObject.SendMessage("OnTriggerEnter", character.GetComponent<Collider>());
                    Console.WriteLine("Door: the player is back at START, at " + character.position);
                }
                atDoor = nearDoor;

                if (frame % 25 == 0)
                {
                    Animator animator = character.GetComponent<Animator>();
                    Console.WriteLine(string.Format("{0,5:F2}s player {1} Speed={2:F2} Direction={3:F2} Run={4} camera={5} guard {6}",
                        time, character.position, animator.GetFloat("Speed"), animator.GetFloat("Direction"),
                        animator.GetBool("Run"), scene.cameras.myCamera.name, scene.guard.character.transform.position));
                }
            }
        }
    }
}
