// Stand-in for the Unity engine's UI Text: holds the text and draws nothing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
