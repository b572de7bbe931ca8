// Stand-in for the Unity engine's UI Button.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public void Select()
        {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        // Only draws the highlight in the engine.
        public void OnSelect(BaseEventData eventData)
        {
        }
    }
}
