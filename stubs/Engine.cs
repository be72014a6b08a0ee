// Stand-in for the Unity engine's player loop, driven by the host: it builds scenes with the builders
// the host registers, runs frames and keeps what was logged and heard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        /// <summary>Scene builders by build index.</summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Every clip started or shot since the host last cleared it.</summary>
        public static readonly List<AudioClip> heard = new List<AudioClip>();
        public static readonly List<string> log = new List<string>();
        public static bool quit;
        internal static int scene;
        internal static int? loading;
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>Destroys the whole scene and builds the one at index.</summary>
        public static void Load(int index)
        {
            foreach (GameObject gameObject in objects.ToArray()) Remove(gameObject);
            started.Clear();
            scene = index;
            loading = null;
            builders[index]();
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / step) && !quit; frame++) Frame();
        }

        /// <summary>One frame with the mouse button pressed over target.</summary>
        public static void Click(GameObject target)
        {
            Input.pointed = target;
            Frame();
            Input.pointed = null;
        }

        public static void Frame()
        {
            Time.deltaTime = step;
            List<MonoBehaviour> live = Live<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in live)
                if (started.Add(behaviour)) Call(behaviour, "Start");
            foreach (MonoBehaviour behaviour in live) Call(behaviour, "Update");
            foreach (NavMeshAgent agent in Live<NavMeshAgent>().Where(a => a.hasDestination))
            {
                Vector3 from = agent.transform.position;
                Vector3 to = Vector3.MoveTowards(from, agent.destination, agent.speed * Time.deltaTime);
                agent.transform.position = to;
                Rigidbody body = agent.GetComponent<Rigidbody>();
                if (body != null) body.velocity = to.Equals(agent.destination) ? new Vector3() : (to - from) * (1 / Time.deltaTime);
            }
            foreach (GameObject gameObject in destroyed.Distinct().ToArray()) Remove(gameObject);
            destroyed.Clear();
            if (loading != null) Load(loading.Value);
        }

        static List<T> Live<T>() where T : Behaviour =>
            objects.Where(o => o.active).SelectMany(o => o.GetComponents<T>()).Where(b => b.enabled).ToList();

        static void Remove(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>()) Call(behaviour, "OnDestroy");
            objects.Remove(gameObject);
        }

        /// <summary>Runs a script's message; what it throws is logged and the frame goes on.</summary>
        static void Call(MonoBehaviour behaviour, string message)
        {
            try
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}
