// Stand-in for the Unity engine: the engine's part of the player loop, which the host calls once a
// frame, and the scene the host builds. Not the engine; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static bool quitting;
        // Builds the objects of the named scene; set by the host.
        public static Action<string> sceneBuilder;
        internal static string pendingScene;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double resumeAt;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static double now;
        private static int frame;

        public static void Load(string name)
        {
            foreach (var o in objects)
                o.destroyed = true;
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            scene = name;
            sceneBuilder(name);
        }

        public static void Frame()
        {
            Time.deltaTime = FixedStep * Time.timeScale;
            now += Time.deltaTime;
            frame++;
            var scripts = Live<MonoBehaviour>();
            // Awake runs at the start of the first frame after the object exists, while Unity
            // calls it as the object is loaded or added.
            foreach (var s in scripts.Where(s => !s.awoken && Live(s)))
            {
                s.awoken = true;
                Call(s, "Awake");
            }
            foreach (var s in scripts.Where(s => s.enabled && !s.started && Live(s)))
            {
                s.started = true;
                Call(s, "Start");
            }
            void Each(string message)
            {
                foreach (var s in scripts.Where(s => s.enabled && s.started && Live(s)))
                    Call(s, message);
            }
            // FixedUpdate runs exactly once per frame here, since each frame is one fixed step;
            // Unity may run it zero or several times in a frame.
            Each("FixedUpdate");
            Contacts();
            Each("Update");
            foreach (var r in routines.ToList())
            {
                if (!Live(r.owner))
                    routines.Remove(r);
                else if (frame > r.frame && now >= r.resumeAt - 1e-6 && !Step(r))
                    routines.Remove(r);
            }
            Input.EndFrame();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        public static List<T> Live<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        private static bool Live(Component c) => c.gameObject.activeInHierarchy;

        internal static MethodInfo Method(object target, string name) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        private static void Call(object target, string name, params object[] args) =>
            Method(target, name)?.Invoke(target, args);

        // Runs a coroutine up to its first yield, as StartCoroutine does.
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r))
                routines.Add(r);
        }

        private static bool Step(Routine r)
        {
            if (!r.body.MoveNext())
                return false;
            r.frame = frame;
            r.resumeAt = now + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        // Starts and ends contacts between boxes where one of the two has a body.
        private static void Contacts()
        {
            var boxes = Live<BoxCollider2D>().Where(b => b.enabled).ToList();
            var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                        continue;
                    var (min, max) = b.Bounds();
                    if (!a.Overlaps(min, max))
                        continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTriggerEnter2D", b);
                        Send(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Send(a, "OnCollisionEnter2D", new Collision2D(b));
                        Send(b, "OnCollisionEnter2D", new Collision2D(a));
                    }
                }
            // Only collisions get exit messages: a trigger that stops overlapping gets no
            // OnTriggerExit2D, which Unity would send, and no Stay messages are sent for either
            // kind.
            foreach (var (a, b) in contacts.Except(touching).Where(p => !p.Item1.isTrigger && !p.Item2.isTrigger))
            {
                Send(a, "OnCollisionExit2D", new Collision2D(b));
                Send(b, "OnCollisionExit2D", new Collision2D(a));
            }
            contacts = touching;
        }

        private static void Send(Component to, string message, object argument)
        {
            if (Live(to))
                foreach (var s in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(s, message, argument);
        }
    }
}
