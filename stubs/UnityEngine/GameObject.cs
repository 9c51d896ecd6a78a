// Stand-in for the Unity engine: the scene's objects, their components and the messages they get.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene. Components added while it is active get Awake and OnEnable at once;
    /// on an inactive object both wait until SetActive(true).
    /// </summary>
    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public readonly Transform transform = new Transform();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Host.components.Add(component);
            if (activeSelf)
            {
                Wake(component);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            foreach (Component component in components.ToArray())
            {
                if (value)
                {
                    Wake(component);
                }
                else if (component is Behaviour behaviour && behaviour.enabled)
                {
                    Host.Send(component, "OnDisable");
                }
            }
        }

        private static void Wake(Component component)
        {
            if (!component.awake)
            {
                component.awake = true;
                Host.Send(component, "Awake");
            }
            if (component is Behaviour behaviour && behaviour.enabled)
            {
                Host.Send(component, "OnEnable");
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// The components of this object and of its descendants, inactive ones when asked.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeSelf)
            {
                return new T[0];
            }
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>(includeInactive)))
                .ToArray();
        }

        /// <summary>
        /// "/A/B" walks from the root object A by names; a bare name finds any active object.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (!name.StartsWith("/"))
            {
                return Host.objects.FirstOrDefault(found => found.activeSelf && found.name == name);
            }
            string[] names = name.Substring(1).Split('/');
            GameObject current = Host.objects.FirstOrDefault(found => found.transform.parent == null && found.name == names[0]);
            for (int i = 1; current != null && i < names.Length; i++)
            {
                current = current.transform.children.Select(child => child.gameObject).FirstOrDefault(found => found.name == names[i]);
            }
            return current;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                Host.Send(behaviour, methodName, value);
            }
        }
    }
}
