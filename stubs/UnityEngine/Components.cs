// Stand-in for the Unity engine's built-in components (UnityEngine, UnityEngine.Audio): physics
// bodies and contacts, animator, audio, camera, canvas, particles, sprites. No simulation beyond what
// the scripts read back: the host delivers contacts, and nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += force * (mode == ForceMode.Impulse ? 1 : Time.deltaTime) / mass;
        }
    }

    public class Collider : Component { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    /// <summary>What the host hands to OnCollisionEnter: the other object and where they touched.</summary>
    public class Collision
    {
        public Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public ContactPoint[] contacts { get; }
    }

    /// <summary>Keeps its parameters; a trigger reads as a bool that stays set.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode { get; set; }
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }

    public class Sprite : Object { }

    /// <summary>Alive while playing and within its duration; plays when its object becomes active in the scene.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 5;
        float startTime;
        internal bool awake;

        public bool isPlaying { get; private set; }

        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.isPlaying = true;
                ps.startTime = Time.time;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) ps.isPlaying = false;
        }

        public void Clear(bool withChildren = true) { }

        public bool IsAlive(bool withChildren = true) =>
            Systems(withChildren).Any(ps => ps.isPlaying && Time.time - ps.startTime < ps.duration);
    }

    public enum SystemLanguage { English, Spanish, Portuguese, French, German, Unknown }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : ScriptableObject
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
