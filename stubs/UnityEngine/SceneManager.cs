// A plain stand-in for Unity's scene loading: Engine.Load does it at the end of the frame.
namespace UnityEngine.SceneManagement;

public struct Scene { public string name; }

public static class SceneManager
{
    /// <summary>
    /// Any name loads; Unity rejects scenes outside the build.
    /// </summary>
    public static void LoadScene(string sceneName) => Engine.loading = sceneName;
    public static Scene GetActiveScene() => new() { name = Engine.scene };
}
