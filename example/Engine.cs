using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's own part, for the example and the tests: what a scene file and the player loop do.
/// </summary>
public static class Engine
{
    // Clears what another run left: saved settings, objects and input.
    public static void Clear()
    {
        PlayerPrefs.DeleteAll();
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(go);
        }
        Input.axes.Clear();
        Input.buttonsDown.Clear();
    }

    public static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    // Fills a serialized field, as the scene file would.
    public static void Wire(Component script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }

    // Awake on every script of the scene before any Start, as the engine orders them.
    public static void Load(params Component[] scripts)
    {
        Run("Awake", 1, scripts);
        Run("Start", 1, scripts);
    }

    public static void Run(string message, int frames, params Component[] scripts)
    {
        for (int i = 0; i < frames; i++)
        {
            foreach (Component script in scripts)
            {
                script.gameObject.SendMessage(message);
            }
        }
    }
}
