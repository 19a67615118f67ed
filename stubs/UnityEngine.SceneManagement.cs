// Stand-in for the Unity engine: scene loading, which completes on the next frame step.
namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single }

public static class SceneManager
{
    public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.pending = sceneName;
}
