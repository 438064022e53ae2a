// Stand-in for the Unity engine, not Unity itself: the frame loop that the host drives, and the
// engine's static services.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: a fresh scene, then one frame at a time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        private static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void NewScene()
        {
            objects.Clear();
            destroyed.Clear();
            awoken.Clear();
            started.Clear();
            Input.axes.Clear();
            Time.time = Time.unscaledTime = Time.deltaTime = 0;
            Time.timeScale = 1;
            Application.quitCalled = false;
        }

        public static void RunFrame(float delta)
        {
            Time.unscaledTime += delta;
            Time.deltaTime = delta * Time.timeScale;
            Time.time += Time.deltaTime;

            // Awake, then Start, once each, for every behaviour before its first Update.
            List<MonoBehaviour> behaviours = Live<MonoBehaviour>();
            behaviours.Where(awoken.Add).ToList().ForEach(b => b.Call("Awake"));
            behaviours.Where(b => b.enabled && started.Add(b)).ToList().ForEach(b => b.Call("Start"));

            // Unity runs FixedUpdate zero or more times per frame on a fixed step; this stub runs
            // it once per frame with the frame's scaled delta.
            if (Time.timeScale > 0)
            {
                Call("FixedUpdate");
                // No gravity, drag or collisions: the host moves what they would.
                foreach (Rigidbody2D body in Live<Rigidbody2D>())
                {
                    Vector3 velocity = body.velocity + body.force * (Time.deltaTime / body.mass);
                    body.velocity = velocity;
                    body.transform.position += velocity * Time.deltaTime;
                    body.force = Vector3.zero;
                }
            }
            Call("Update");

            foreach (GameObject obj in destroyed)
            {
                obj.transform.parent = null;
                Remove(obj);
            }
            destroyed.Clear();
        }

        private static List<T> Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
        }

        private static void Call(string methodName)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && started.Contains(b)))
            {
                behaviour.Call(methodName);
            }
        }

        private static void Remove(GameObject obj)
        {
            objects.Remove(obj);
            foreach (Transform child in obj.transform)
            {
                Remove(child.gameObject);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis the host never set gives 0 here; Unity throws for an axis that is not set up in
        /// its input settings.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            axes.TryGetValue(axisName, out float value);
            return value;
        }

        // For the host.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool quitCalled { get; internal set; }

        /// <summary>
        /// Only records the call; Unity's Quit closes the player.
        /// </summary>
        public static void Quit()
        {
            quitCalled = true;
        }
    }

    public static class Mathf
    {
        public static float Cos(float f)
        {
            return (float)System.Math.Cos(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}
