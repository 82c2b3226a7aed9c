using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the empty menu scene and the race scenes, and remembers the last race scene.
/// </summary>
public class MySceneManager
{
    private const string EMPTY_SCENE = "Empty";

    private static SceneID currentScene;

    public static void LoadEmptyScene()
    {
        SceneManager.LoadScene(EMPTY_SCENE);
    }

    public static AsyncOperation LoadSceneAsync(SceneID id)
    {
        currentScene = id;
        return SceneManager.LoadSceneAsync(id.ToString());
    }

    public static SceneID GetCurrentScene()
    {
        return currentScene;
    }
}
