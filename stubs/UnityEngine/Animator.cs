// Stand-in for the Unity engine's Animator: keeps the state played and the parameters set, with no
// state machine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        string state = "";
        Dictionary<string, int> parameters = new Dictionary<string, int>();

        public void Play(string stateName)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }

        /// <summary>
        /// The trigger stays set here; in Unity a transition consumes it and it resets.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = 1;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return GetInteger(name) != 0;
        }

        public int GetInteger(string name)
        {
            int value;
            parameters.TryGetValue(name, out value);
            return value;
        }
    }
}
