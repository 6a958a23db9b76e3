// Stand-in for the Unity engine's modules (Unity is not on these machines): time, screen, log, GUI, physics,
// audio, animation, navigation and UI text, only what the game, the example and the tests use. It shows no
// graphics and plays no sound: GUI keeps what was drawn, Debug.Log writes to the trace log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Diagnostics.Trace.WriteLine(message);

        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop,
        ScaleToFit
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static readonly List<(Rect rect, Texture texture, Color color)> Drawn = new List<(Rect, Texture, Color)>();

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            Drawn.Add((position, image, color));
        }
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;

        public void Play()
        {
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class NavMeshAgent : Behaviour
    {
        public float stoppingDistance;
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        bool hasDestination;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
        }

        public void Stop() => isStopped = true;

        public void Resume() => isStopped = false;

        internal override void Step(float deltaTime)
        {
            if (hasDestination && !isStopped)
            {
                Vector3 way = destination - transform.position;
                // Moves in a straight line at speed and ignores stoppingDistance, ending exactly
                // on the destination; Unity's agent follows a NavMesh path and stops short by
                // stoppingDistance.
                transform.position = way.magnitude <= speed * deltaTime ? destination : transform.position + way.normalized * speed * deltaTime;
            }
        }
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        /// <summary>
        /// Mass is ignored here, as if 1, unlike Unity, which divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;

        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);

        /// <summary>
        /// No gravity or collisions here, unlike a Unity body with useGravity set.
        /// </summary>
        internal override void Step(float deltaTime)
        {
            if (!isKinematic)
            {
                transform.position += velocity * deltaTime;
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ViewportPointToRay(Vector3 position)
        {
            float h = System.MathF.Tan(fieldOfView * System.MathF.PI / 360f);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * Screen.width / Screen.height, (position.y - 0.5f) * 2f * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, -1);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            // Each collider is tested as a sphere of radius around its object's position, unlike
            // Unity, which uses the collider's real shape.
            foreach (Collider c in PlayerLoop.scene.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).Select(g => g.GetComponent<Collider>()).Where(c => c != null))
            {
                Vector3 toCentre = c.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float off = Vector3.Dot(toCentre, toCentre) - along * along;
                float distance = along - System.MathF.Sqrt(System.MathF.Max(0, c.radius * c.radius - off));
                if (off <= c.radius * c.radius && distance >= 0 && distance <= hitInfo.distance)
                {
                    Vector3 point = ray.origin + ray.direction * distance;
                    hitInfo = new RaycastHit { point = point, normal = (point - c.transform.position).normalized, distance = distance, collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
