// Stand-in for the Unity engine's Scene: scenes compare by name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; private set; }

        internal Scene(string name)
        {
            this.name = name;
        }

        public static bool operator ==(Scene a, Scene b)
        {
            // Unity compares scene handles; here two scenes with one name are equal.
            return a.name == b.name;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.name != b.name;
        }

        public override bool Equals(object other)
        {
            return other is Scene && this == (Scene)other;
        }

        public override int GetHashCode()
        {
            return (name ?? "").GetHashCode();
        }
    }
}
