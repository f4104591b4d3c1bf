// Plain stand-in for the Unity engine's UnityEngine.Object, GameObject and components: only what FrameworkUI calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Nothing is destroyed here, so every object that exists is live.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Unlike Unity, whose Instantiate names the copy with a "(Clone)" suffix and runs Awake on
        /// its active behaviours, this stub keeps the original name and calls no Awake.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)original.Copy();
        }

        internal virtual Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string name;
        private List<Component> m_components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // A RectTransform given among the components takes the place of the plain Transform.
            Type transformType = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            foreach (Type type in components.Where(type => type != transformType).Prepend(transformType))
            {
                Component component = (Component)Activator.CreateInstance(type);
                component.gameObject = this;
                m_components.Add(component);
            }
        }

        public Transform transform
        {
            get { return (Transform)m_components[0]; }
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unity also runs Awake, OnEnable or OnDisable on the object's behaviours when its active
        /// state changes; this stub only sets the flag.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            m_components.Add(component);
            // As in Unity, a MonoBehaviour's Awake runs as it is added to an active object.
            MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (component is MonoBehaviour && awake != null && activeInHierarchy)
            {
                awake.Invoke(component, null);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        // A deep copy: the components, then each child copied under the copy's transform.
        internal override Object Copy()
        {
            GameObject copy = (GameObject)base.Copy();
            copy.m_components = m_components.Select(component => component.CopyTo(copy)).ToList();
            for (int i = 0; i < transform.childCount; i++)
            {
                ((GameObject)transform.GetChild(i).gameObject.Copy()).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)Copy();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }
}
