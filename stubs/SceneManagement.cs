// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement). It renders nothing: a
// scene is what the host registered under its name (Host.RegisterScene, the build settings).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The current scene's objects go and the named scene is built at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Host.scenes.ContainsKey(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Host.pendingScene = sceneName;
        }
    }
}
