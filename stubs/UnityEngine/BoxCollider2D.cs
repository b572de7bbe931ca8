// Stand-in for the Unity engine's BoxCollider2D.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
    }
}
