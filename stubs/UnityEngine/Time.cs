// Stand-in for the Unity engine's Time: the host sets the frame's length.
namespace UnityEngine
{
    public class Time
    {
        public static float deltaTime = .02f;
    }
}
