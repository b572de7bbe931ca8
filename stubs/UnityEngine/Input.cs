// Stand-in for the Unity engine's Input: answers what the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttonsDown = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }

        /// <summary>
        /// Stays true until the host clears it; Unity's lasts one frame.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }
    }
}
