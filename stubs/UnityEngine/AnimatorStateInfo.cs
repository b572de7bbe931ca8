// Stand-in for the Unity engine's AnimatorStateInfo.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        /// <summary>
        /// Unity also accepts the layer-qualified name; this stub does not.
        /// </summary>
        public bool IsName(string name)
        {
            return state == name;
        }
    }
}
