// Stand-in for the Unity engine's SerializeField: marks the fields a scene fills in.
namespace UnityEngine
{
    public class SerializeField : System.Attribute
    {
    }
}
