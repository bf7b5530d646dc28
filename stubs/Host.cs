// A plain stand-in for Unity: the engine's own side, with plain names that are not Unity's. The
// host (the start or a test) registers the scenes in build order, sets the input and runs frames.
// One frame, 0.02 s scaled: Start for behaviours that have not started, FixedUpdate and a physics
// step while time runs, Update, agents move, coroutines resume, then a requested scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int activeScene = -1;
        internal static int frame;
        internal static double time;
        static int pendingScene = -1;
        static AsyncOperation pendingOperation;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Back to a new run: no scenes, no objects, time running, cursor free, nothing held.
        public static void Reset()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            scenes.Clear();
            coroutines.Clear();
            activeScene = pendingScene = -1;
            Time.timeScale = 1f;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            quit = false;
            Release();
        }

        public static void SetKeys(params KeyCode[] keys)
        {
            Input.pressed = new HashSet<KeyCode>(keys.Where(k => !Input.held.Contains(k)));
            Input.held = new HashSet<KeyCode>(keys);
        }

        public static void SetMouse(float deltaX, float deltaY) => Input.mouseDelta = new Vector2(deltaX, deltaY);

        public static void SetTouch(float deltaX, float deltaY)
        {
            Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(deltaX, deltaY) } };
        }

        public static void Release()
        {
            SetKeys();
            SetMouse(0, 0);
            Input.touches = new Touch[0];
        }

        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                // This host runs one FixedUpdate and physics step per frame. Unity runs
                // FixedUpdate on its own fixed timestep, so a Unity frame can have none or
                // several.
                SendAll("FixedUpdate");
                Physics.Step();
            }
            SendAll("Update");
            foreach (NavMeshAgent agent in Components<NavMeshAgent>())
            {
                agent.Move();
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.Resume(false);
            }
            coroutines.RemoveAll(c => c.done);
            Input.pressed.Clear();
            if (pendingScene >= 0) LoadPendingScene();
        }

        internal static T[] Components<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToArray();

        internal static void Send(GameObject target, string message, params object[] arguments)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, message, arguments);
            }
        }

        internal static AsyncOperation RequestScene(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= scenes.Count)
            {
                Debug.LogError("The scene is not in the build settings and cannot be loaded.");
                return null;
            }
            pendingScene = buildIndex;
            return pendingOperation = new AsyncOperation();
        }

        static bool Live(Behaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>())
            {
                Send(behaviour, message);
            }
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            if (!Live(behaviour)) return;
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, arguments);
        }

        // The old scene's objects are destroyed, which ends their coroutines; then the new one is built.
        static void LoadPendingScene()
        {
            // Objects are only marked destroyed: no OnDisable or OnDestroy is sent, unlike Unity.
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            activeScene = pendingScene;
            pendingScene = -1;
            scenes[activeScene].build();
            pendingOperation.isDone = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => Host.scenes[buildIndex].name;
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.RequestScene(Host.scenes.FindIndex(s => s.name == sceneName));
    }
}
