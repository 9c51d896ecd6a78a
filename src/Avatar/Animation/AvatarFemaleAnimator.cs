namespace JALVIVIK.Avatar.Animation
{
    /// <summary>
    /// AvatarFemale character animator mapping.
    /// Use this class to access and map female-muscle-based physiology animations
    /// in your motion controller.
    /// </summary>
    public class AvatarFemaleAnimator : LocoAnimator
    {
        /// <summary>
        /// This method should instantiate the animator controller resource
        /// By the correct target type and save a copy of its parameters
        /// In the internal daya store dictionary
        /// </summary>
        public override void Awake()
        {
            // Loads the female controller from Resources before BindAnimator assigns it to an
            // Animator.
            SetController("Avatar/Animation/AvatarFemale");

            //set the value of run and walk speed based on your animation attributes
            runSpeed = 2;
            // Used as the run cap and walk cap in LocoAvatar input and as the Speed clamp range.
            walkSpeed = 1;
        }
    }

}
