// Stand-in for the Unity engine's Collision2D: the object that was hit.
namespace UnityEngine
{
    public class Collision2D
    {
        public GameObject gameObject;
    }
}
