// Stand-in for the Unity engine: the base object, components and behaviours.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine holds: a name, and true when tested as a bool unless null.
    /// </summary>
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null);
        }

        /// <summary>
        /// Returns a copy of original named "name(Clone)".
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    /// <summary>
    /// A part of a GameObject; its name is its object's.
    /// </summary>
    public class Component : Object
    {
        internal bool awake;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A component that can be switched on and off; the change sends OnEnable or OnDisable.
    /// </summary>
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (awake && gameObject.activeSelf)
                {
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    /// <summary>
    /// A script: the host sends it Start, FixedUpdate, Update, LateUpdate and OnGUI.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }
}
