/*
 * Base avatar that keeps a male and a female LocoAnimator on the same GameObject and sends control
 * to the one matching animType. Awake finds or adds both components. If a character is already
 * set, it calls SetCharacter, which picks the animator through SetType and binds it to the
 * character's Animator through ResetAnimator. Subclasses read input through GetButton and GetAxis,
 * which use AllAxisAvailable to decide whether an axis can be read. Enabling or disabling the
 * avatar also shows or hides its character object.
 */
using UnityEngine;
using System;
using JALVIVIK.Avatar.Animation;

namespace JALVIVIK.Avatar
{
    /// <summary>
    /// The Base Controller for all controllers
    /// All controllers should extends from this class
    /// </summary>
    public abstract class CPAvatar : MonoBehaviour
    {
        /// <summary>
        /// LocoAvatar reads input only for PLAYER, and Patrol steers only NPC avatars.
        /// </summary>
        public enum AIType
        {
            PLAYER = 0,
            NPC = 1
        }

        /// <summary>
        /// Picks which of avatarMale and avatarFemale SetType makes the current animator.
        /// </summary>
        public enum AnimType
        {
            MALE,
            FEMALE
        }

        /// <summary>
        /// The character.GameObject type. CAN be set as Prefab
        /// View this as the Physics part of your character
        /// </summary>
        public GameObject character;
        public AIType aiType;
        public AnimType animType;
        public AvatarMaleAnimator avatarMale;
        public AvatarFemaleAnimator avatarFemale;

        /// <summary>
        /// The current animator
        /// </summary>
		protected IAnimator currentAnimator;

        /// <summary>
        /// Names the of the avatar
        /// </summary>
        public string avatarName = String.Empty;

        /// <summary>
        /// When true, GetAxis uses Input.GetAxisRaw. ResetAnimator also copies this flag into the
        /// animator's smoothData, so raw input turns on damping of the Direction parameter.
        /// </summary>
        public bool useRawInput = true;

        protected virtual void OnEnable()
        {
            if (character)
            {
                character.SetActive(true);
            }
        }

        protected virtual void OnDisable()
        {
            if (character)
            {
                character.SetActive(false);
            }
        }

        protected virtual void Awake()
        {
            // Each animator is reused if already attached, otherwise added. Both exist afterwards,
            // but only one is enabled at a time.
            avatarMale = this.gameObject.GetComponent<AvatarMaleAnimator>();

            if (avatarMale == null)
            {
                avatarMale = this.gameObject.AddComponent<AvatarMaleAnimator>();
            }
            if (avatarMale == null)
            {
                throw new System.ArgumentNullException("Cannot create AvatarMaleAnimator!");
            }


            avatarFemale = this.gameObject.GetComponent<AvatarFemaleAnimator>();

            if (avatarFemale == null)
            {
                avatarFemale = this.gameObject.AddComponent<AvatarFemaleAnimator>();
            }
            if (avatarFemale == null)
            {
                throw new System.ArgumentNullException("Cannot create AvatarFemaleAnimator!");
            }

            // Without a character, binding waits until SetCharacter is called.
            if (this.character != null)
            {
                //set the maleAvatarAnimator by default
                SetCharacter(this.character);
            }
        }

        protected virtual bool GetButton(KeyCode key)
        {
            return Input.GetKey(key);
        }

        /// <summary>
        /// Any axis the subclass reports as unavailable reads as 0, so a missing Input Manager axis
        /// gives no movement instead of an exception.
        /// </summary>
        protected virtual float GetAxis(string axisName)
        {
            if (AllAxisAvailable(axisName))
            {
                if (useRawInput)
                {
                    return Input.GetAxisRaw(axisName);
                }
                else
                {
                    return Input.GetAxis(axisName);
                }
            }
            else
            {
                return 0.0f;
            }
        }

        protected abstract void FixedUpdate();

        protected abstract bool AllAxisAvailable(string name);

        protected virtual bool CheckAxis(string axis)
        {
            // Input.GetAxis throws for an axis that is not defined in the Input Manager; catching
            // it turns that into false and a log line.
            try
            {
                Input.GetAxis(axis);
                return true;
            }
            catch
            {
                Debug.Log("<color=yellow>Missing " + axis + " axis</color> ");
                return false;
            }
        }

        /// <summary>
        /// In TPS this function create a new third person character, 
        /// Setup the humanoid physics with current montion controller,
        /// Set the avatar to on controll;.
        /// </summary>
        public virtual void SetCharacter(GameObject character)
        {
            // The character is stored before SetType because ResetAnimator binds to the
            // character's Animator. SetType already calls ResetAnimator, so binding and Reset run
            // twice here.
            this.character = character;
            SetType(animType);
            ResetAnimator();
            this.character.SetActive(true);
        }

        public virtual void SetType(AnimType type)
        {
            animType = type;
            // Any value other than FEMALE selects the male animator.
            currentAnimator = type == AnimType.FEMALE ? avatarFemale : avatarMale;
            ResetAnimator();
        }

        public virtual void SetAI(AIType type)
        {
            aiType = type;
        }

        public virtual void SetTransform(Transform pos)
        {
            // A null transform is ignored. Otherwise the avatar object and its character are both
            // moved to the same pose.
            if (pos != null)
            {
                this.gameObject.transform.rotation = pos.rotation;
                this.gameObject.transform.position = pos.position;

                if (character != null)
                {
                    character.transform.position = pos.position;
                    character.transform.rotation = pos.rotation;
                }
            }
        }

        /// <summary>
        /// Resets the animator.
        /// </summary>
        public virtual void ResetAnimator()
        {
            // Before Awake has filled both fields there is nothing to switch.
            if (avatarMale == null || avatarFemale == null)
            {
                return;
            }

            // Disabling both first leaves only the chosen animator enabled. A disabled one gets no
            // FixedUpdate, so it stops pushing parameters, and Patrol looks for the enabled one.
            avatarMale.enabled = false;
            avatarFemale.enabled = false;

            // Without a character there is nothing to bind yet; SetCharacter binds it later.
            if (currentAnimator && character != null)
            {
                currentAnimator.enabled = true;
                // BindAnimator throws ArgumentNullException if the character has no Animator
                // component.
                currentAnimator.BindAnimator(character.GetComponent<Animator>());
                currentAnimator.smoothData = useRawInput;
                currentAnimator.Reset();
            }
        }
    }
}
