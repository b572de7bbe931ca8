// Stand-in for the Unity engine's PlayerPrefs, kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only; Unity keeps these between runs.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static string GetString(string key)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }
}
