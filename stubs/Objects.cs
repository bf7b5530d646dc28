// A plain stand-in for Unity: game objects, components, transforms, coroutines and the engine's
// small static services (time, log, cursor, player prefs, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag, whereas Unity also sends OnDisable or OnEnable to the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent, unlike Unity. A new behaviour first hears from the
            // host as Start, on the next Step in which it is live.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public override string ToString() => GetType().Name;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public override string ToString() => GetType().Name + (enabled ? " on" : " off");
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// On an inactive object the coroutine just ends at once, whereas Unity refuses to start it
        /// and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine);

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in Host.coroutines.Where(c => c.routine == routine))
            {
                coroutine.done = true;
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        // Keeps the world position and rotation, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent = newParent;
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void Translate(Vector3 translation) => position = position + TransformDirection(translation);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This stub adds RectTransform as a second component, while transform stays the first
        /// plain Transform. In Unity, a RectTransform replaces the Transform.
        /// </summary>
        public Vector2 anchoredPosition;
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        internal bool done;
        readonly MonoBehaviour owner;
        object waitingFor;
        int frame;
        double until;

        // Runs the routine to its first yield at once.
        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Host.coroutines.Add(this);
            Resume(true);
        }

        internal void Resume(bool ready)
        {
            if (done) return;
            if (!owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            ready = ready || waitingFor switch
            {
                WaitForSeconds _ => Host.time >= until - 1e-4,
                Coroutine other => other.done,
                AsyncOperation operation => operation.isDone,
                _ => Host.frame > frame
            };
            if (!ready) return;
            done = !routine.MoveNext();
            waitingFor = done ? null : routine.Current;
            frame = Host.frame;
            until = Host.time + (waitingFor is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        // Every frame is 0.02 s long, scaled.
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key, float defaultValue) => floats.TryGetValue(key, out float value) ? value : defaultValue;
        public static void SetFloat(string key, float value) => floats[key] = value;
    }
}
