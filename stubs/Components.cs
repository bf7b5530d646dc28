// A plain stand-in for Unity: cameras, lights, renderers, sound, animators and navigation agents.
// There is no renderer and no sound: each component tells its state as text.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first enabled camera tagged MainCamera.
        public static Camera main => Host.Components<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));
    }

    public class AudioListener : Behaviour
    {
    }

    public class Light : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Material
    {
        public string name;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;

        public override string ToString() => GetType().Name + (enabled ? " on " : " off ") + material?.name;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool playing;

        // A source on an inactive or destroyed object is silent.
        public bool isPlaying => playing && gameObject.activeInHierarchy;

        public void Play() => playing = true;
        public void Stop() => playing = false;

        public override string ToString() => "AudioSource " + (isPlaying ? "playing " + clip?.name : "silent") + $" volume {volume:0.##}";
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "Idle";

        /// <summary>
        /// This stub stores any name, whereas Unity warns when the Animator has no parameter by
        /// that name.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public void Play(string stateName) => state = stateName;

        public override string ToString() => base.ToString() + " " + state + string.Concat(bools.Select(b => $" {b.Key}={b.Value}"));
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight toward the destination, keeping its height.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3? destination;

        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // This stub always returns true, with no NavMesh at all. Unity returns false when no
            // path can be requested, such as when the agent is not on a NavMesh.
            return true;
        }

        public void ResetPath() => destination = null;

        internal void Move()
        {
            Vector3 from = transform.position;
            if (enabled && gameObject.activeInHierarchy && !isStopped && destination.HasValue)
            {
                Vector3 target = destination.Value;
                target.y = from.y;
                transform.position = Vector3.MoveTowards(from, target, speed * Time.deltaTime);
            }
            velocity = Time.deltaTime > 0 ? (transform.position - from) / Time.deltaTime : Vector3.zero;
        }

        public override string ToString() => base.ToString() + $" velocity {velocity.magnitude:0.##}";
    }
}
