// Stand-in for the Unity engine's SceneManager: loading a scene only makes it the active one.
namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        static Scene activeScene;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(name);
        }

        public static void LoadScene(string sceneName)
        {
            activeScene = new Scene(sceneName);
        }
    }
}
