// Stand-in for the Unity engine: cameras, colliders, the immediate-mode GUI, the screen, gizmos
// and the log. Nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class AudioListener : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1024; }
        }
    }

    public static class GUI
    {
        internal static readonly HashSet<string> clicked = new HashSet<string>();

        /// <summary>
        /// True once after the host clicked the button with this text.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return clicked.Remove(text);
        }
    }

    public static class Gizmos
    {
        /// <summary>
        /// Draws nothing: there is no scene view.
        /// </summary>
        public static void DrawIcon(Vector3 center, string name, bool allowScaling)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
