using UnityEngine;

namespace JALVIVIK.AvatarDemo
{
/// <summary>
    /// This LookAt class simply define how the camera track a target
    /// View this class as a "Reference Implementation" and feel free to change it
    /// </summary>
    public class LookAtCam : MonoBehaviour 
	{
		/// <summary>
		/// Set from outside through SetTarget; LateUpdate assumes a target is present.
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
        public void SetTarget (Transform target)
		{
			this.target = target;
		}

		void LateUpdate(){
			//Look at the target
			GetComponent<Camera>().transform.LookAt(target);
		}
	}
}
