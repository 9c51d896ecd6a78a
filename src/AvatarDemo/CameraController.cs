/*
 * Switches between child cameras so that one camera and its AudioListener are active at a time.
 * Start disables all of them and enables the first. Next cycles with wraparound from an on-screen
 * button, SetCamera jumps to an index, and Zoom changes the active camera's field of view.
 */
using UnityEngine;


namespace JALVIVIK.AvatarDemo
{
    //This camera controller simply show how to Switch between multiple cameras
    public class CameraController : MonoBehaviour
    {
        private Camera[] cameras;
        private float fieldOfView;
        private int current;

        public Camera myCamera
        {
            get { return cameras[current]; }
        }
        void Start()
        {
            current = 0;
            // At least one child Camera is needed, because index 0 is used directly.
            cameras = this.gameObject.GetComponentsInChildren<Camera>();

            foreach (Camera c in cameras)
            {
                c.enabled = false;
                SetAudio(c, false);
            }
            cameras[current].enabled = true;
            SetAudio(cameras[current], true);
        }

        public void Next()
        {
            if (cameras[current] != null)
            {
                myCamera.enabled = false;
                SetAudio(myCamera, false);
            }
            // With 3 cameras, index 2 becomes 3 and wraps to 0.
            current++;

            if (current > cameras.Length - 1)
            {
                current = 0;
            }

            if (myCamera != null)
            {
                myCamera.enabled = true;
                SetAudio(myCamera, true);
            }
        }

        /// <summary>
        /// The value is added in degrees to fieldOfView; a positive value widens the view.
        /// </summary>
        public void Zoom(int value)
        {
            //zoom camera fov
            myCamera.fieldOfView = myCamera.fieldOfView + value;
        }

        /// <summary>
        /// Returns whether the camera has an AudioListener. Switching listeners along with cameras
        /// keeps only the active camera's listener on.
        /// </summary>
        public bool SetAudio(Camera cam, bool flag)
        {
            AudioListener al = cam.GetComponent<AudioListener>();
            if (al != null)
            {
                al.enabled = flag;
                return true;
            }
            return false;
        }

        public void SetCamera(int index)
        {
            Debug.Log("SET Cam:" + index);
            // Indexes past the end are ignored and the current camera stays on.
            if (index > cameras.Length - 1)
            {
                return;
            }

            if (cameras[current] != null)
            {
                myCamera.enabled = false;
                SetAudio(myCamera, false);
            }
            current = index;
            if (myCamera != null)
            {
                myCamera.enabled = true;
                SetAudio(myCamera, true);
            }
        }

        void OnGUI()
        {
            if (
            GUI.Button(
                new Rect(Screen.width / 2 - 50, 10, 100, 30),
                "Next camera"
            )
            )
            {
                Next();
            }
        }
    }
}
