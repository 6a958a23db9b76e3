// Stand-in for the Unity engine's player loop (Unity is not on these machines), driven by the example and the
// tests: Frame runs one frame, LoadScene empties the scene as a new scene load does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static int frameCount;

        public static IEnumerable<GameObject> Objects => scene.ToArray();

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake runs here at the next Frame for every live behaviour added since the last
            // frame, whereas Unity calls Awake as soon as an active object is created.
            foreach (MonoBehaviour b in Live().Where(b => awoken.Add(b)))
            {
                Call(b, "Awake", null);
            }
            foreach (MonoBehaviour b in Live().Where(b => b.enabled && awoken.Contains(b) && started.Add(b)))
            {
                Call(b, "Start", null);
            }
            // FixedUpdate is sent exactly once per Frame, with no fixed timestep, unlike Unity,
            // which may run it several times per frame or skip it.
            Send("FixedUpdate");
            foreach (Component c in scene.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()))
            {
                if (!(c is Behaviour b) || b.enabled)
                {
                    c.Step(Time.deltaTime);
                }
            }
            Send("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.frame < frameCount && Time.time >= r.resumeAt)
                {
                    Advance(r);
                }
            }
            Send("LateUpdate");
            GUI.Drawn.Clear();
            // OnGUI is sent once per Frame, while Unity calls it once per GUI event, often several
            // times in a frame.
            Send("OnGUI");
            foreach (var d in destroys.ToArray().Where(d => d.time <= Time.time))
            {
                destroys.Remove(d);
                Remove(d.target);
            }
        }

        public static void Run(float seconds, float deltaTime)
        {
            for (float t = 0; t < seconds; t += deltaTime)
            {
                Frame(deltaTime);
            }
        }

        public static void LoadScene()
        {
            foreach (GameObject g in scene.ToArray())
            {
                Remove(g);
            }
            routines.Clear();
            destroys.Clear();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray().Where(b => b && b.gameObject.activeInHierarchy);
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Live().Where(b => b.enabled && started.Contains(b)))
            {
                Call(b, message, null);
            }
        }

        internal static object Call(MonoBehaviour target, string method, object value)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] args = m == null || m.GetParameters().Length == 0 ? null : new[] { value };
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Advance(new Routine { owner = owner, body = body });
        }

        static void Advance(Routine r)
        {
            routines.Remove(r);
            if (r.body.MoveNext())
            {
                r.resumeAt = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
                r.frame = frameCount;
                routines.Add(r);
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (!ReferenceEquals(target, null))
            {
                destroys.Add((target, Time.time + delay));
            }
        }

        static void Remove(Object target)
        {
            if (target is GameObject g)
            {
                foreach (GameObject child in scene.Where(c => ReferenceEquals(c.transform.parent, g.transform)).ToArray())
                {
                    Remove(child);
                }
                scene.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
        }
    }
}
