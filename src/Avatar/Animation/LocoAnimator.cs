using System;
using JALVIVIK.Avatar.Animation;
using UnityEngine;

namespace JALVIVIK.Avatar.Animation
{
    /// <summary>
    /// Locomotion animatro class, it manages all related animation state controls, abstract avatar physics,
    ///  And input controls, you can use this class to access your animator state 
    ///  AND MAP THE STATUS TO YOUR AVATAR CONTROLLER SUCH AS AI OR PLAYER, ONLY ALL NEEDED ARE JUST 
    ///  SET THE MEMBERS AND WATCH THE VISUAL EFFECTS ):
    /// </summary>
    public abstract class LocoAnimator : IAnimator
    {
        /// param "Idle"
        public bool idle;

        /// param Speed
        /// Locomotion speed
        public float speedSensitivity = 0.04f;

        /// param "Direction"
        public float directionSensitivity = 0.1f;

        /// param "Strafe"
        /// The sensitivity of moving sideways
        public float strafeSensitivity = 0.04f;

        /// <summary>
        /// The direction limit. The maximum value of direction property
        /// </summary>
        public float directionLimit = 1f;

        /// <summary>
        /// The strafe limit. The maximum value of Strafe property
        /// </summary>
        public float strafeLimit = 1f;

        public float directionDump = 0.3f;
        public float directionSwitchLimit = 0.2f;

        protected bool switchDirection;

        /// <summary>
        /// Gets or sets the speed.
        /// Setting the value CANNOT EXCEED THE LOCOMOTION SPEED LMIMITS
        /// </summary>
        /// <value>The speed.</value>
        protected float speed = 0f;
        protected float prevSpeed = 0f;
        /// <summary>
        /// Gets or sets the strafe.
        /// Setting the value CANNOT EXCEED THE STRAFE LIMITS
        /// </summary>
        /// <value>The strafe.</value>
        protected float strafe = 0f;
        protected float direction = 0f;
        protected float prevDir = 0f;
        protected float lookAround = 0f;

        protected bool run;
        protected bool sitDown;
        protected bool alert;
        protected bool switchDir;
        protected bool stop;

        /// <summary>
        /// Gets or sets the speed.
        /// Setting the value CANNOT EXCEED THE LOCOMOTION SPEED LMIMITS
        /// </summary>
        /// <value>The speed.</value>
        public float Speed
        {
            get { return speed; }
            set {
                // Moves at most speedSensitivity per set toward the requested value, clamped to
                // plus or minus runSpeed; repeated sets ramp smoothly.
                speed = CalculateValue(speed, value, speedSensitivity, -runSpeed, runSpeed);
            }
        }

        /// <summary>
        /// Gets or sets the strafe.
        /// Setting the value CANNOT EXCEED THE STRAFE LIMITS
        /// </summary>
        /// <value>The strafe.</value>
        public float Strafe
        {
            get { return strafe; }
            set {
                // Clamps to plus or minus strafeLimit and steps by strafeSensitivity.
                strafe = CalculateValue(strafe, value, strafeSensitivity, -strafeLimit, strafeLimit);
            }
        }
        public float Direction
        {
            get { return direction; }
            set
            {
            /// <param name="Direction">Should be within -1f to 1f</param>
                direction = CalculateValue(direction, value, directionSensitivity, -directionLimit, directionLimit);
            }
        }

        /// <summary>
        /// Sets the look around parameter",
        /// Controls the head orientation",
        /// 0.0-2.0 right left",
        /// 2.0-4.0 look up",
        /// 4.0-6.0 left right",
        /// 6.0-8.0 look down
        /// </summary>
        public float LookAround
        {
            get { return lookAround; }
            set { lookAround = value; }
        }

        /// <summary>
        /// Toggle running action.
        /// </summary>
        public bool Run
        {
            get { return run; }
            set { run = value; }
        }

        /// <summary>
        /// Sets the "Sit Down"
        /// Toggle this property to set sitdown state
        /// </summary>
        /// <value><c>true</c> if sit down; otherwise, <c>false</c>.</value>
        public bool SitDown
        {
            get { return sitDown; }
            set
            {
                sitDown = value;

                //Speed and Direction Damp to 0 Imediately
                if (sitDown)
                {
                    Speed = 0;
                    Direction = 0;
                }
            }
        }
        public bool Alert
        {
            get { return alert; }
            set { alert = value; }
        }
        public bool SwitchDir
        {
            get { return switchDir; }
            set { switchDir = value; }
        }
        public bool Stop
        {
            get { return stop; }
            set
            {
                stop = value;

                //Speed and Direction Damp to 0 Imediately
                if (stop)
                {
                    speed = 0;
                    direction = 0;
                }
            }
        }
        #region Runing Property
        /// <summary>
        /// Resets all animator parameter to its default value.
        /// </summary>
        public override void Reset()
        {
            idle = false;
            run = false;
            stop = false;
            switchDir = false;

            direction = 0;
            // Only the fields are cleared; prevDir and prevSpeed keep their old values until the
            // next UpdateAnimator.
            speed = 0;
            strafe = 0;
        }

        protected virtual void UpdateAnimator()
        {
            if (animator == null || !animator.enabled)
            {
                return;
            }

            animState = animator.GetCurrentAnimatorStateInfo(0);

            // A switch is flagged only when direction moves back toward zero from its previous
            // side by more than directionSwitchLimit, e.g. 0.8 to 0.5.
            if (Mathf.Abs(prevDir - direction) > directionSwitchLimit && isDirectionSwitch(prevDir, direction))
            {
                switchDir = true;
            }
            else
            {
                switchDir = false;
            }

            /// set animation parameter to animator
            prevSpeed = speed;
            animator.SetBool("Idle", idle);

            animator.SetBool("Run", run);
            animator.SetBool("Stop", stop);
            animator.SetBool("Switch", switchDir);
            animator.SetBool("SitDown", sitDown);
            animator.SetBool("Alert", alert);

            animator.SetFloat("Speed", speed);
            animator.SetFloat("Strafe", strafe);
            animator.SetFloat("LookAround", lookAround);
            // Damped mode lets the Animator ease Direction over directionDump seconds.
            if (smoothData)
                animator.SetFloat("Direction", direction, directionDump, Time.deltaTime);
            else
                animator.SetFloat("Direction", direction);

            prevDir = direction;
        }

        protected virtual bool isDirectionSwitch(float prev, float value)
        {
            if ((prev < 0 && prev < value) || (prev > 0 && prev > value))
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Steps oldValue toward newValue by at most sensitivity. When the request passes a bound,
        /// it jumps straight to that bound instead, e.g. from 0 toward 5 with max 2 it returns 2.
        /// </summary>
        private float CalculateValue(float oldValue, float newValue, float sensitivity, float minValue, float maxValue)
        {
            var result = newValue;
            var distance = newValue - oldValue;
            if (oldValue == newValue)
            {
                return result;
            }

            //taget value is higher than the old vaule
            if (oldValue < newValue)
            {
                if (distance > sensitivity)
                {
                    result = oldValue + sensitivity;
                }
                if (newValue > maxValue)
                {
                    result = maxValue;
                }
            }
            else //taget value is lower than the old value
            {
                if (distance < -sensitivity)
                {
                    result = oldValue - sensitivity;
                }
                if (newValue < minValue)
                {
                    result = minValue;
                }
            }

            return result;
        }

        /// <summary>
        /// Parameters are pushed on the physics step, so values set in Update are sampled at the
        /// fixed rate.
        /// </summary>
        void FixedUpdate()
        {
            UpdateAnimator();
        }

        public override void SetFloat(String paramName, float paramValue)
        {
            switch (paramName)
            {
                case "Direction":
                    {
                        Direction = paramValue;
                        break;
                    }
                case "Speed":
                    {
                        Speed = paramValue;
                        break;
                    }
                case "Strafe":
                    {
                        Strafe = paramValue;
                        break;
                    }
                case "LookAround":
                    {
                        LookAround = paramValue;
                        break;
                    }
                default:
                    {
                        Debug.Log("Invalid parameter:" + paramName + " in " + gameObject.name);
                        break;
                    }
            }
        }

        public override void SetBool(string paramName, bool paramValue)
        {
            switch (paramName)
            {
                case "Idle":
                    {
                        idle = paramValue;
                        break;
                    }
                case "Run":
                    {
                        Run = paramValue;
                        break;
                    }
                case "Switch":
                    {
                        SwitchDir = paramValue;
                        break;
                    }
                case "Stop":
                    {
                        Stop = paramValue;
                        break;
                    }
                default:
                    {
                        Debug.Log("Invalid parameter:" + paramName + " in " + gameObject.name);
                        break;
                    }
            }
        }

        /// <summary>
        /// Subclasses must load their controller here, before any BindAnimator call.
        /// </summary>
        public abstract void Awake();
    }
}
