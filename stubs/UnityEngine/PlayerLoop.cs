// Plain stand-in for the Unity engine: its player loop, which the host starts and hands frames to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>Every object of the running scene.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene;
        public static bool quit;
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static double time;
        internal static int? load;
        static Action<int> build;

        /// <summary>Starts a new run: nothing held, nothing saved, and the builder makes scene 0.</summary>
        public static void Start(Action<int> buildScene)
        {
            build = buildScene;
            quit = false;
            time = 0;
            PlayerPrefs.ints.Clear();
            Input.Next(new HashSet<KeyCode>(), new Dictionary<string, float>());
            load = 0;
            Load();
        }

        /// <summary>One frame of 0.02 s: Start, Update, physics, the destroys due, then a scene load.</summary>
        public static void Frame(ISet<KeyCode> keys, IDictionary<string, float> axes)
        {
            Input.Next(keys, axes);
            time += Time.deltaTime;
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => b.started)) Send(behaviour, "Update");
            Physics2D.Step();
            foreach (var due in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(due);
                if (due.obj is GameObject gone) Remove(gone.transform);
            }
            Load();
        }

        /// <summary>Replaces the scene with the one LoadScene asked for, if any.</summary>
        public static void Load()
        {
            if (load == null) return;
            foreach (var o in objects.ToList()) Remove(o.transform);
            destroys.Clear();
            scene = load.Value;
            load = null;
            build(scene);
        }

        public static List<T> Active<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Calls a script's message; like the engine's console, prints what it throws and goes on.</summary>
        public static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {behaviour.GetType().Name}.{message}: {e.InnerException.Message}");
            }
        }

        static void Remove(Transform root)
        {
            foreach (var o in objects.Where(o => Under(o.transform, root)).ToList())
            {
                objects.Remove(o);
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
        }

        static bool Under(Transform t, Transform root) => t != null && (t == root || Under(t.parent, root));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => PlayerLoop.load = sceneBuildIndex;
    }
}
