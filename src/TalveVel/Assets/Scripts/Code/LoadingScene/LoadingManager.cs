/*
 * Two-step scene switch through an intermediate "Loading" scene. LoadScene stores the target by
 * name or index and remembers the current scene as the previous one, then loads "Loading".
 * LoadingManager's Start in that scene clears all Eve listeners and unloads the previous scene. It
 * then waits for unused assets to be released while publishing UnLoadProgress, raises
 * OnSceneUnload and starts the async load. A stored name takes priority over an index. Each load
 * coroutine clears its stored target once loading begins, publishes LoadProgress and raises
 * OnSceneLoad when it finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{

    /// <summary>
    /// Defaults to 0, and the index coroutine resets it to 0 after use.
    /// </summary>
    private static int sceneToLoadByIndex;
    /// <summary>
    /// An empty value means "load by index" in Start.
    /// </summary>
    private static string sceneToLoadByName = string.Empty;
    public delegate void SceneChangedDelegate();
    public static event SceneChangedDelegate OnSceneUnload;
    public static event SceneChangedDelegate OnSceneLoad;


    public static float LoadProgress { get; private set; }
    public static float UnLoadProgress { get; private set; }
    public static string PreviousScene { get; private set; }
    public static int PreviousSceneIndex { get; private set; }
    public static int NextSceneToLoadIndex { get; set; }
    public static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }
    public static int ActiveSceneIndex { get { return SceneManager.GetActiveScene().buildIndex; } }

    private IEnumerator Start()
    {

        // Clears listeners registered in the previous scene, such as DailyChallenge's round-state
        // listener, before the next scene registers its own.
        Eve.ClearAll();
        SceneManager.UnloadScene(PreviousScene);
        AsyncOperation operation = Resources.UnloadUnusedAssets();

        while (!operation.isDone)
        {
            UnLoadProgress = operation.progress;
            // Yielding a bool just waits one frame, so progress updates once per frame.
            yield return operation.isDone;
        }

        if (OnSceneUnload != null)
            OnSceneUnload();

        // For example, LoadScene("Challenges") stores a name, so the name path runs. A later
        // LoadScene(2) finds the name already cleared and takes the index path.
        if (string.IsNullOrEmpty(sceneToLoadByName))
        {
            StartCoroutine(LoadLevelAsyncCoroutine(sceneToLoadByIndex));
        }
        else
        {
            StartCoroutine(LoadLevelAsyncCoroutine(sceneToLoadByName));
        }


    }

    public static void LoadScene(string levelName)
    {
        sceneToLoadByName = levelName;

        // The previous scene is recorded before the switch, and Start unloads it.
        PreviousScene = SceneManager.GetActiveScene().name;
        PreviousSceneIndex = SceneManager.GetActiveScene().buildIndex;

        SceneManager.LoadScene("Loading");
    }

    public static void LoadScene(int levelIndex)
    {
        sceneToLoadByIndex = levelIndex;

        PreviousScene = SceneManager.GetActiveScene().name;
        PreviousSceneIndex = SceneManager.GetActiveScene().buildIndex;

        SceneManager.LoadScene("Loading");
    }

    private static IEnumerator LoadLevelAsyncCoroutine(string levelName)
    {

        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);
        // Cleared at once, so a later index load isn't overridden by a stale name.
        sceneToLoadByName = string.Empty;

        while (!operation.isDone)
        {
            LoadProgress = operation.progress;
            yield return operation.isDone;
        }

        if (OnSceneLoad != null)
        {
            OnSceneLoad();
        }
    }

    private static IEnumerator LoadLevelAsyncCoroutine(int levelIndex)
    {

        AsyncOperation operation = SceneManager.LoadSceneAsync(levelIndex);
        // Reset to the default so a stale index isn't reused.
        sceneToLoadByIndex = 0;

        while (!operation.isDone)
        {
            LoadProgress = operation.progress;
            yield return operation.isDone;
        }

        if (OnSceneLoad != null)
        {
            OnSceneLoad();
        }
    }



}
