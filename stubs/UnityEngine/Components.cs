// Stand-in for the Unity engine, not Unity itself: physics, audio and UI components.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        public float gravityScale = 1;
        internal Vector3 force;

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;

        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        // A blank clip: only its length is kept.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        private float playingUntil;
        public AudioClip clip;

        /// <summary>
        /// Playing ends after clip.length seconds of unscaled time; this stub ignores enabled, loop
        /// and pitch, which Unity's AudioSource honours.
        /// </summary>
        public bool isPlaying => Time.unscaledTime < playingUntil;

        public void Play()
        {
            playingUntil = Time.unscaledTime + clip.length;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
