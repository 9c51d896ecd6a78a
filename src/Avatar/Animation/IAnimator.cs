using System;
using UnityEngine;

namespace JALVIVIK.Avatar.Animation
{
    /// <summary>
    /// This is the base Animator class. Human and Non-Human abstracted Animator 
    /// should extends this class. The concrete implementation of Animator are 
    /// Different avatar following their motion controls.
    /// </summary>
    public abstract class IAnimator : MonoBehaviour
    {
        public Animator animator;
        protected AnimatorStateInfo animState;

        /// <summary>
        /// The runtime animator controller resource data.
        /// </summary>
        public RuntimeAnimatorController controller;
        public float runSpeed;
        public float walkSpeed;

        /// <summary>
        /// Binds the animator to an associated animator object,
        /// You should assign the correct motion controller
        /// by telling the runAnimator the animator's type
        /// </summary>
        /// <param name="anim">The associated Animator component</param>
        public void BindAnimator(Animator anim)
        {
            if (anim == null)
            {
                // Throws here rather than failing later when parameters are written in
                // UpdateAnimator.
                throw new System.ArgumentNullException("You must assign a valid animator!");
            }
            animator = anim;
            // SetController must have run first, in Awake, or a null controller is assigned.
            animator.runtimeAnimatorController = controller;

            animState = animator.GetCurrentAnimatorStateInfo(0);
            animator.enabled = true;
        }

        protected void SetController(String name)
        {
            controller = (RuntimeAnimatorController)Resources.Load(name);
            if (controller == null)
            {
                throw new System.ArgumentNullException("Cant find RuntimeAnimatorController:" + name);
            }
            // Instantiates a copy so each avatar gets its own controller instance rather than
            // sharing the loaded asset.
            controller = (RuntimeAnimatorController)UnityEngine.Object.Instantiate(controller);
        }


        public bool smoothData = true;

        public abstract void SetFloat(String paramName, float paramValue);

        public virtual float GetFloat(String param)
        {
            return animator.GetFloat(param);
        }

        public abstract void SetBool(String paramName, bool paramValue);

        public virtual bool GetBool(String param)
        {
            return animator.GetBool(param);
        }

        public abstract void Reset();
    }
}
