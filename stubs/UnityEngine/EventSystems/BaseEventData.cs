// Stand-in for the Unity engine's BaseEventData.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}
