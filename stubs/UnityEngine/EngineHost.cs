// Stand-in for Unity: the host's part. The start, the tests and the examples step the engine with it,
// reset it, register what Resources hands out and what each scene holds, and set the input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        static List<GameObject> gameObjects = new List<GameObject>();
        static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static float fixedAccumulator;

        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static List<string> sceneNames = new List<string>();
        internal static string activeScene = "";

        public static List<string> Log = new List<string>();
        public static List<Exception> Exceptions = new List<Exception>();
        public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "OBROTRA");

        public static string ActiveScene
        {
            get { return activeScene; }
        }

        // A prefab: an asset that is not in the scene; its components wake up in the copies Instantiate makes.
        // Build its children under it before adding their components, as they are not in the scene either.
        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            GameObject prefab = new GameObject(name);
            prefab.isPrefab = true;
            gameObjects.Remove(prefab);
            foreach (Type type in components)
            {
                prefab.AddComponent(type);
            }
            return prefab;
        }

        public static void RegisterResource(string path, Object obj)
        {
            resources[path] = obj;
        }

        // Scenes are numbered in the order they are registered, as in the build settings.
        public static void RegisterScene(string name, Action builder)
        {
            if (!sceneNames.Contains(name))
            {
                sceneNames.Add(name);
            }
            sceneBuilders[name] = builder;
        }

        public static void LoadScene(string name)
        {
            // The scene is loaded at once here, within this call; Unity's SceneManager.LoadScene
            // finishes loading in the next frame.
            RequestScene(name, null);
            LoadPendingScene();
        }

        // An animation event of a clip: when the animator's trigger or played state `name` starts the clip,
        // `function` is called on the animator's GameObject `time` seconds of animation later.
        public static void AddAnimationEvent(Animator animator, string name, float time, string function, object parameter = null)
        {
            animator.clipEvents.Add(new Animator.ClipEvent { name = name, time = time, function = function, parameter = parameter });
        }

        // The state an animator enters (and whose clip plays) each time its object comes on, as the controller's default.
        public static void SetEntryState(Animator animator, string state)
        {
            animator.entryState = state;
            if (animator.isActiveAndEnabled)
            {
                animator.Play(state);
            }
        }

        public static void SetAxis(string name, float value)
        {
            Input.axes[name] = value;
        }

        public static void SetButton(string name, bool down)
        {
            if (down)
            {
                Input.buttons.Add(name);
            }
            else
            {
                Input.buttons.Remove(name);
            }
        }

        public static void SetMouse(Vector3 position, bool leftButton)
        {
            Input.mousePosition = position;
            Input.mouse[0] = leftButton;
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.touchList = touches;
        }

        public static void SendApplicationPause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        public static void SendApplicationFocus(bool focused)
        {
            Broadcast("OnApplicationFocus", focused);
        }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
        }

        static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.isActiveAndEnabled)
                {
                    mb.CallMessage(message, arg);
                }
            }
        }

        // Steps frames of dt seconds until the condition holds or maxSeconds of game time have passed.
        public static bool RunUntil(Func<bool> condition, float maxSeconds, float dt = 1f / 30f)
        {
            for (float t = 0f; t <= maxSeconds; t += dt)
            {
                if (condition())
                {
                    return true;
                }
                Step(dt);
            }
            return condition();
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0f; t < seconds; t += dt)
            {
                Step(dt);
            }
        }

        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            // Real time here is stepped time, growing by dt each frame rather than by the wall
            // clock as in Unity, so realtime waits count frames.
            Time.realtimeSinceStartup += dt;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && mb.awoken && Runs(mb))
                {
                    mb.started = true;
                    mb.CallMessage("Start", null);
                }
            }

            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // Every owed fixed step is run; Unity caps the time caught up per frame at
            // Time.maximumDeltaTime, so a long frame gets fewer FixedUpdate calls there.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallStarted("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            Physics2D.HostStep();

            CallStarted("Update");
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.invokes.Count > 0 && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.RunInvokes();
                }
            }
            RunCoroutines(false);
            foreach (Animator animator in Animator.playing.ToArray())
            {
                animator.AdvanceClipEvents();
            }
            CallStarted("LateUpdate");
            RunCoroutines(true);

            foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
            {
                if (pending.Value <= Time.time)
                {
                    pendingDestroys.Remove(pending);
                    if (!pending.Key.destroyed)
                    {
                        DestroyNow(pending.Key);
                    }
                }
            }
            LoadPendingScene();
            Input.EndFrame();
        }

        // As at the application's end: every object is destroyed (OnDisable, OnDestroy), then the engine starts afresh.
        public static void Reset()
        {
            // Objects made while others are destroyed (a singleton looked up in OnDestroy) go too.
            for (int pass = 0; pass < 10 && gameObjects.Exists(go => !go.destroyed); pass++)
            {
                foreach (GameObject go in AllGameObjects())
                {
                    if (go.transform.parent == null && !go.destroyed)
                    {
                        DestroyNow(go);
                    }
                }
            }
            gameObjects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            resources.Clear();
            sceneBuilders.Clear();
            sceneNames.Clear();
            activeScene = "";
            pendingScene = null;
            pendingOperation = null;
            fixedAccumulator = 0f;
            Animator.playing.Clear();
            Log.Clear();
            Exceptions.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.HostReset();
            Resources.HostReset();
            Physics2D.HostReset();
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (!go.destroyed)
                {
                    yield return go;
                }
            }
        }

        internal static void Register(GameObject go)
        {
            gameObjects.Add(go);
        }

        internal static void ReportException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in AllGameObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed)
                    {
                        yield return mb;
                    }
                }
            }
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledValue && mb.gameObject.activeInHierarchy;
        }

        static void CallStarted(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && Runs(mb))
                {
                    mb.CallMessage(message, null);
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.finished || c.owner.destroyed)
                {
                    coroutines.Remove(c);
                    continue;
                }
                if (c.Ready(endOfFrame))
                {
                    c.Advance();
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && c.gameObject.activeInHierarchy)
            {
                Awaken(mb);
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.CallMessage("Awake", null);
            }
            if (!mb.destroyed && mb.enabledValue && mb.gameObject.activeInHierarchy)
            {
                mb.SetEnabledState(true);
            }
        }

        // Awake and OnEnable for a hierarchy that has just come into the scene active (Instantiate).
        internal static void Activate(GameObject root)
        {
            if (root.activeInHierarchy)
            {
                ActivationChanged(root, true);
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.destroyed || (active && !go.activeInHierarchy) || (!active && go.activeSelf && go.activeInHierarchy))
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Animator animator = c as Animator;
                if (active && animator != null && animator.entryState != null)
                {
                    animator.Play(animator.entryState);
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                {
                    continue;
                }
                if (active)
                {
                    Awaken(mb);
                }
                else
                {
                    mb.SetEnabledState(false);
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyHierarchy(go);
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                return;
            }
            Component c = obj as Component;
            if (c != null && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
                return;
            }
            // A Transform lands here and is only flagged destroyed, leaving its GameObject in
            // place; Unity refuses to destroy a Transform and logs an error.
            obj.destroyed = true;
        }

        static void DestroyHierarchy(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyHierarchy(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            gameObjects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                mb.SetEnabledState(false);
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                if (mb.awoken)
                {
                    mb.CallMessage("OnDestroy", null);
                }
            }
            c.destroyed = true;
        }

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            if (!sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
            pendingOperation = operation;
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            foreach (GameObject go in AllGameObjects())
            {
                if (go.transform.parent == null && !go.dontDestroyOnLoad && !go.destroyed)
                {
                    DestroyNow(go);
                }
            }
            activeScene = name;
            Time.timeSinceLevelLoad = 0f;
            sceneBuilders[name]();
            if (operation != null)
            {
                operation.done = true;
            }
        }
    }
}
