// Stand-in for Unity: scene loading; each scene is a builder the host registered under the scene's name.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            // Progress only jumps from 0 to 1; Unity reports values in between and holds at 0.9
            // while allowSceneActivation is false.
            get { return done ? 1f : 0f; }
        }

        public bool allowSceneActivation { get; set; } = true;

        internal AsyncOperation(bool done)
        {
            this.done = done;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }

        public bool IsValid()
        {
            return name != null;
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.activeScene, buildIndex = EngineHost.sceneNames.IndexOf(EngineHost.activeScene) };
        }

        public static void LoadScene(string sceneName)
        {
            EngineHost.RequestScene(sceneName, null);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.RequestScene(NameOf(sceneBuildIndex), null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation(false);
            EngineHost.RequestScene(sceneName, operation);
            return operation;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(NameOf(sceneBuildIndex));
        }

        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string sceneName)
        {
            // Single-mode loads already unloaded the previous scene.
            return sceneName != EngineHost.activeScene;
        }

        static string NameOf(int index)
        {
            return index >= 0 && index < EngineHost.sceneNames.Count ? EngineHost.sceneNames[index] : "#" + index;
        }
    }
}
