// Stand-in for the Unity engine's Transform: a position and a parent, no matrices.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        /// <summary>
        /// Not moved with the parent; Unity's position follows parent transforms.
        /// </summary>
        public Vector3 position;
        Transform parent;
        List<Transform> children = new List<Transform>();

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
