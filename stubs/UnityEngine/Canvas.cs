// Stand-in for the Unity engine's Canvas: renders nothing.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
