// Stand-in for the Unity engine's Random.
namespace UnityEngine
{
    public class Random
    {
        static System.Random generator = new System.Random();

        // The int form leaves out max.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}
