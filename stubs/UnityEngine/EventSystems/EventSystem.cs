// Stand-in for the Unity engine's EventSystem: which UI object is selected.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        public EventSystem()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        public bool IsActive()
        {
            return enabled && gameObject.activeSelf;
        }
    }
}
