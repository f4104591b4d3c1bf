// Plain stand-in for the Unity engine's transforms and vectors: only what FrameworkUI calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private List<Transform> m_children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localPosition { get; set; }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        // Finds a direct child by name, inactive ones too.
        public Transform Find(string name)
        {
            return m_children.Find(child => child.gameObject.name == name);
        }

        /// <summary>
        /// Unity's SetParent keeps the world position by default, changing the local values to do
        /// so; this stub leaves localPosition and localScale untouched.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.m_children.Remove(this);
            parent = newParent;
            newParent?.m_children.Add(this);
        }

        public void SetAsLastSibling()
        {
            if (parent != null)
            {
                parent.m_children.Remove(this);
                parent.m_children.Add(this);
            }
        }

        internal override Component CopyTo(GameObject owner)
        {
            Transform copy = (Transform)base.CopyTo(owner);
            copy.parent = null;
            copy.m_children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public static Vector2 zero
        {
            get { return new Vector2(); }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 zero
        {
            get { return new Vector3(); }
        }

        public static Vector3 one
        {
            get { return new Vector3 { x = 1, y = 1, z = 1 }; }
        }
    }
}
