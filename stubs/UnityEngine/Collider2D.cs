// Stand-in for the Unity engine's Collider2D.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
