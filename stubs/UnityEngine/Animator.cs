// Stand-in for the Unity engine: the Animator, its controller asset and Resources.
// No animation clips are here: root motion stands in for them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>
    /// Holds its own table of parameters. Each fixed step, when enabled with a controller, it
    /// turns its object about Y by "Direction" times 90 degrees a second and moves it along its
    /// forward by "Speed" and sideways by "Strafe" metres a second.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        /// <summary>
        /// Moves the stored value toward value by deltaTime/dampTime of the gap, the whole gap at most.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            SetFloat(name, current + (value - current) * Math.Min(1f, deltaTime / dampTime));
        }

        public float GetFloat(string name)
        {
            floats.TryGetValue(name, out float value);
            return value;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bools.TryGetValue(name, out bool value);
            return value;
        }

        internal void ApplyRootMotion(float deltaTime)
        {
            if (!enabled || !gameObject.activeSelf || runtimeAnimatorController == null)
            {
                return;
            }
            transform.rotation = transform.rotation * Quaternion.Yaw(GetFloat("Direction") * 90 * deltaTime);
            transform.position = transform.position + transform.rotation * new Vector3(GetFloat("Strafe"), 0, GetFloat("Speed")) * deltaTime;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Loads Resources/path.controller beside the running program; null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".controller")))
            {
                return null;
            }
            return new RuntimeAnimatorController { name = Path.GetFileName(path) };
        }
    }
}
