// Stand-in for the Unity engine: placement of an object and its place in the hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World position and rotation of an object. The parent gives the hierarchy its names and
    /// children; world positions do not follow it.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }
}
