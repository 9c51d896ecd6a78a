// Stand-in for the Unity engine: the Input Manager's axes. There is no keyboard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Throws for an axis that is not defined.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (!axes.TryGetValue(axisName, out float value))
            {
                throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
            return value;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }
    }
}
