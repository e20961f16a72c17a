// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager; not Unity's code. The scene named is
// built, at the end of the frame, by the builder that the host registered with Engine.AddScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
