// Stand-in for the Unity engine's Vector2.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, no == operator is defined; equality is only the default exact field-wise
    /// Equals.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public override string ToString()
        {
            return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")";
        }
    }
}
