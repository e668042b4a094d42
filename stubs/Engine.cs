// Stand-in for the Unity engine's loop, which the host (the example) drives one frame at a time:
// Start, FixedUpdate, trigger and collision messages, Update, coroutines, destruction, level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static TextWriter output = Console.Out;
        /// <summary>The host builds the scene of that index.</summary>
        public static Action<int> loadScene;
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        /// <summary>A fresh engine, as at a program's start.</summary>
        public static void Reset(TextWriter writer)
        {
            output = writer;
            Time.timeScale = 1;
            Input.touches.Clear();
            Input.keysDown.Clear();
            Input.acceleration = default;
            Application.levelToLoad = null;
            Application.quitCalled = false;
            PlayerPrefs.Forget();
        }

        public static void Load(int index)
        {
            scene.Clear();
            routines.Clear();
            contacts.Clear();
            Application.loadedLevel = index;
            loadScene(index);
        }

        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Behaviours(false))
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            if (Time.timeScale != 0)
                CallStarted("FixedUpdate");
            Contacts();
            CallStarted("Update");
            foreach (Routine routine in routines.ToArray())
            {
                routine.wait -= Time.deltaTime;
                if (routine.wait <= 0)
                    Step(routine);
            }
            scene.RemoveAll(o => o.destroyed);
            if (Application.levelToLoad is int index)
            {
                Application.levelToLoad = null;
                Load(index);
            }
        }

        static void CallStarted(string name)
        {
            foreach (MonoBehaviour behaviour in Behaviours(true))
                if (behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, name, null);
        }

        static List<MonoBehaviour> Behaviours(bool started) => scene.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && (b.started || !started)).ToList();

        internal static List<Collider> Colliders() => scene.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        /// <summary>
        /// Calls the named method with no argument or with arg; one that returns IEnumerator runs as a
        /// coroutine. An exception is printed, as the engine logs it, and play goes on.
        /// </summary>
        internal static bool Call(Component component, string name, object arg)
        {
            MethodInfo method = component.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method == null)
                return false;
            try
            {
                object result = method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine)
                    StartCoroutine((MonoBehaviour)component, routine);
            }
            catch (TargetInvocationException e)
            {
                output.WriteLine("error in " + component.GetType().Name + "." + name + ": " + e.InnerException);
            }
            return true;
        }

        /// <summary>Runs to the first yield now, then on from frame to frame.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>WaitForSeconds counts scaled time; a deactivated or destroyed owner ends it.</summary>
        static void Step(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.owner.gameObject.activeInHierarchy && routine.body.MoveNext();
            }
            catch (Exception e)
            {
                output.WriteLine("error in " + routine.owner.GetType().Name + " coroutine: " + e);
            }
            if (more)
                routine.wait = routine.body.Current is WaitForSeconds wait ? wait.seconds : 0;
            else
                routines.Remove(routine);
        }

        /// <summary>
        /// Pairs of overlapping boxes, one of them with a Rigidbody: a new pair gets Enter, a pair that
        /// stops overlapping while both are still there gets Exit; triggers if either is one.
        /// </summary>
        static void Contacts()
        {
            List<Collider> colliders = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].rigidbody != null || colliders[j].rigidbody != null) && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            HashSet<(Collider, Collider)> before = contacts;
            contacts = now;
            foreach ((Collider a, Collider b) in now.Where(pair => !before.Contains(pair)))
                Touch(a, b, "Enter");
            foreach ((Collider a, Collider b) in before.Where(pair => !now.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2)))
                Touch(a, b, "Exit");
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.localScale, sb = b.transform.localScale;
            return Math.Abs(pa.x - pb.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x)
                && Math.Abs(pa.y - pb.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y)
                && Math.Abs(pa.z - pb.z) * 2 < Math.Abs(sa.z) + Math.Abs(sb.z);
        }

        static void Touch(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
                foreach (Component component in self.gameObject.components.ToArray())
                    Call(component, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision(other.gameObject));
        }
    }
}
