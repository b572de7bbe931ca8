// Stand-in for the Unity engine's Object: a destroyed object equals null, as in the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        public static void Destroy(Object obj)
        {
            // Destruction is immediate here; Unity delays Destroy until the end of the current
            // frame.
            obj.destroyed = true;
            obj.OnDestroyed();
        }

        internal virtual void OnDestroyed()
        {
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.all)
            {
                // Inactive objects are found too; Unity's FindObjectsOfType skips them by default.
                if (go is T)
                {
                    found.Add(go as T);
                }
                foreach (Component component in go.components)
                {
                    if (component is T)
                    {
                        found.Add(component as T);
                    }
                }
            }
            return found.ToArray();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
