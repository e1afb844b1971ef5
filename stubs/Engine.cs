// Stand-in for the Unity engine (not Unity itself): the host's side, the scene and its frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the scene's root objects and steps its frames: Awake and OnEnable when first active,
    /// Start before the first Update, triggers, Update, then the frame's Destroy calls.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Empties the scene and the clocks, for a new scene.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            doomed.Clear();
            contacts.Clear();
            Time.time = 0;
            Input.held.Clear();
            Input.axes.Clear();
            Application.quitRequested = false;
            Cursor.lockState = CursorLockMode.None;
        }

        /// <summary>
        /// A prefab: an asset outside the scene, which runs nothing until it is instantiated.
        /// </summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject prefab = new GameObject(name);
            roots.Remove(prefab);
            return prefab;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            Awaken(Scene());
            List<Component> scripts = Scene().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList<Component>();
            foreach (Component script in scripts.Where(s => s.awoken && !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                Send(script, "Start");
            }
            Triggers();
            foreach (Component script in scripts.Where(s => s.started))
            {
                if (script.gameObject.activeInHierarchy)
                {
                    Send(script, "Update");
                }
            }
            foreach (GameObject gameObject in doomed)
            {
                gameObject.Detach();
            }
            doomed.Clear();
            Input.axes.Clear();
            Time.time += Time.deltaTime;
        }

        internal static IEnumerable<GameObject> Scene()
        {
            return roots.ToList().SelectMany(root => root.Tree());
        }

        /// <summary>
        /// Awake and OnEnable for the scripts of these objects that are active and not yet awake.
        /// </summary>
        internal static void Awaken(IEnumerable<GameObject> objects)
        {
            foreach (Component script in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (!script.awoken && script.gameObject.activeInHierarchy)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                    Send(script, "OnEnable");
                }
            }
        }

        /// <summary>
        /// Two active sphere colliders that begin to overlap each send OnTriggerEnter, once per contact.
        /// </summary>
        static void Triggers()
        {
            List<SphereCollider> colliders = Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<SphereCollider>().ToList();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.reach + b.reach)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        Touch(a, b);
                        Touch(b, a);
                    }
                }
            }
            contacts = now;
        }

        static void Touch(Collider self, Collider other)
        {
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, "OnTriggerEnter", other);
            }
        }

        /// <summary>
        /// Calls a script's message by name; what it throws is logged and the frame goes on.
        /// </summary>
        static void Send(Component script, string name, params object[] args)
        {
            Type type = script.GetType();
            if (!messages.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, name)] = method;
            }
            try
            {
                method?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + name + ")");
            }
        }
    }
}
