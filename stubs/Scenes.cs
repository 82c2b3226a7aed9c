// Stand-in for UnityEngine.SceneManagement (not Unity itself): scenes are names; a load destroys every root not kept.
namespace UnityEngine.SceneManagement;

public struct Scene {
    public string name { get; }

    internal Scene(string name) => this.name = name;
}

public static class SceneManager {
    private static string s_Active = "Main";

    public static Scene GetActiveScene() => new Scene(s_Active);

    /// <summary>Switches at once.</summary>
    public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

    /// <summary>Switches at the end of the fourth frame from now (see AsyncOperation).</summary>
    public static AsyncOperation LoadSceneAsync(string sceneName) {
        var op = new AsyncOperation(sceneName);
        Engine.loads.Add(op);
        return op;
    }

    internal static void Activate(string name) => s_Active = name;
}
