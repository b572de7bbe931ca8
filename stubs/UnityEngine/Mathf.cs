// Stand-in for the Unity engine's Mathf.
namespace UnityEngine
{
    public struct Mathf
    {
        // Halves go to the even neighbour, as in the engine.
        public static float Round(float f)
        {
            return (float)System.Math.Round(f);
        }
    }
}
