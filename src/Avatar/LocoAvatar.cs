/*
 * Turns Input Manager axes into locomotion parameters on the current animator. For a player,
 * OnEnable checks which of the four named axes exist and caches the results, which
 * AllAxisAvailable hands to the base GetAxis. Each FixedUpdate maps a player's input to Run,
 * Speed, Direction and Strafe. The avatar object then copies the character's position, rotation
 * and scale, so it follows the character as it moves.
 */
using UnityEngine;
using System;

namespace JALVIVIK.Avatar
{
    public class LocoAvatar : CPAvatar
    {
        /// <summary>
        /// These must match Input Manager axis names. runButton is read as an axis and counts as
        /// pressed when its value is above 0.
        /// </summary>
        public const string moveAxis = "Vertical";
        public const string turnAxis = "Horizontal";
        public const string strafeAxis = "Strafe";
        public const string runButton = "Fire1";

        private bool moveAxisAvailable = false;
        private bool turnAxisAvailable = false;
        private bool strafeAxisAvailable = false;
        private bool runButtonAvailable = false;

        /// <summary>
        /// Margin above walkSpeed. A previous Speed above walkSpeed plus this value is treated as
        /// still slowing down from a run.
        /// </summary>
        private float walkSpeedLimit = 0.2f;

        protected override void OnEnable()
        {
            if (aiType == AIType.PLAYER)
            {
                // The names are constants, so this can only throw if one of them is edited to an
                // empty string.
                if (moveAxis.Length == 0 ||
                turnAxis.Length == 0 ||
                strafeAxis.Length == 0)
                {
                    throw new ArgumentNullException("Missing input axis! Please set up each axis!");
                }

                // If OnEnable never runs for a PLAYER, every flag stays false and every axis reads
                // as 0.
                ValidateInput();
            }

            base.OnEnable();
        }

        protected override void FixedUpdate()
        {
            if (aiType == AIType.PLAYER)
            {
                ProcessInput();
            }


            //Update the transform from avatar component to character unity
            //Only applies for Locomotion control.
            if (character)
            {
                // The avatar object trails the character, so anything tracking this object follows
                // the character.
                this.gameObject.transform.position = character.transform.position;
                this.gameObject.transform.rotation = character.transform.rotation;
                this.gameObject.transform.localScale = character.transform.localScale;
            }
        }

        protected override bool AllAxisAvailable(string name)
        {
            // Any name other than the four constants is reported unavailable.
            switch (name)
            {
                case LocoAvatar.moveAxis:
                    {
                        return moveAxisAvailable;
                    }
                case LocoAvatar.turnAxis:
                    {
                        return turnAxisAvailable;
                    }
                case LocoAvatar.strafeAxis:
                    {
                        return strafeAxisAvailable;
                    }
                case LocoAvatar.runButton:
                    {
                        return runButtonAvailable;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        private void ProcessInput()
        {
            if (currentAnimator != null)
            {
                // This is the Animator's own Speed parameter, the value written on an earlier
                // physics step.
                var prevSpeed = currentAnimator.GetFloat("Speed");
                var speed = GetAxis(LocoAvatar.moveAxis);

                // While running, any nonzero input jumps to plus or minus runSpeed; 0 stays 0. For
                // example, axis 0.3 with runSpeed 2 gives 2, and the Speed setter then ramps
                // toward it by speedSensitivity per call.
                if (GetAxis(LocoAvatar.runButton) > 0)
                {
                    currentAnimator.SetBool("Run", true);

                    if (speed > 0)
                    {
                        speed = currentAnimator.runSpeed;
                    }
                    if (speed < 0)
                    {
                        speed = -currentAnimator.runSpeed;
                    }
                }
                else
                {
                    //speed from run to walk
                    if (prevSpeed > currentAnimator.walkSpeed + walkSpeedLimit)
                    {
                        speed = Mathf.Lerp(prevSpeed, currentAnimator.walkSpeed, Time.deltaTime);
                        currentAnimator.SetBool("Run", false);
                    }
                    else //walk speed
                    {
                        // Only forward speed is capped here; backward speed is bounded only by the
                        // Speed setter's -runSpeed limit.
                        if (speed > currentAnimator.walkSpeed)
                        {
                            speed = currentAnimator.walkSpeed;
                        }
                        currentAnimator.SetBool("Run", false);
                    }
                }

                // Direction and Strafe take the raw axis values. The LocoAnimator setters limit
                // how far they move per call and clamp them to their limits.
                currentAnimator.SetFloat("Direction", GetAxis(LocoAvatar.turnAxis));
                currentAnimator.SetFloat("Speed", speed);
                currentAnimator.SetFloat(LocoAvatar.strafeAxis, GetAxis(LocoAvatar.strafeAxis));
            }
        }

        public bool ValidateInput()
        {
            moveAxisAvailable = CheckAxis(moveAxis);
            turnAxisAvailable = CheckAxis(turnAxis);
            strafeAxisAvailable = CheckAxis(strafeAxis);
            runButtonAvailable = CheckAxis(runButton);

            // The non-short-circuit & makes every axis get checked, so each missing one is logged.
            return moveAxisAvailable & turnAxisAvailable & strafeAxisAvailable & runButtonAvailable;
        }
    }
}
