// A plain stand-in for the Unity engine, not the engine: the members that src/ calls, and
// the frame step that example/Program.cs runs.
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 right => new(1, 0);
        public static Vector2 up => new(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static float Distance(Vector2 a, Vector2 b) => float.Hypot(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public record struct Vector3(float x, float y, float z);

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 in this stub; in Unity deltaTime is the length of the last frame and
        /// varies, and 0.02 is only the default fixed step.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class Input
    {
        // Set by the host for each frame.
        public static float horizontal;
        public static bool jump;
        /// <summary>
        /// The axis and button names are ignored here, so every axis reads horizontal and every
        /// button reads jump; Unity looks each name up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => horizontal;
        public static bool GetButtonDown(string buttonName) => jump;
    }

    // A bit mask of layers.
    public enum LayerMask
    {
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject
    {
        // The loaded scene's objects.
        public static List<GameObject> scene = new();
        public string name, tag;
        public int layer;
        public Transform transform = new();
        public List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            components.Add(new T { gameObject = this });
            return (T)components[^1];
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => scene.Find(o => o.name == name);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.calls.Add((Engine.frame + (int)MathF.Round(time / Time.deltaTime), this, methodName));

        // By name, private ones too, as the engine does.
        internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal HashSet<Collider2D> touching = new();
        // Mass 1, applied over one step.
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public class Collider2D : Component
    {
        public Vector2 offset, size;
        public bool isTrigger;
        internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;

        // Corners a and b may come in any order.
        internal bool Overlaps(Vector2 a, Vector2 b) => Math.Min(a.x, b.x) < max.x && min.x < Math.Max(a.x, b.x) && Math.Min(a.y, b.y) < max.y && min.y < Math.Max(a.y, b.y);

        // As the ground check reads a hit.
        public static implicit operator bool(Collider2D collider) => collider is not null;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public record Collision2D(GameObject gameObject);

    public class Animator : Component
    {
        // For the host and tests to read.
        public Dictionary<string, object> values = new();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, LayerMask layerMask) => Engine.All<Collider2D>().FirstOrDefault(c => ((int)layerMask & 1 << c.gameObject.layer) != 0 && c.Overlaps(pointA, pointB));
    }

    public static class Engine
    {
        internal static int frame;
        internal static List<(int frame, MonoBehaviour target, string method)> calls = new();
        static HashSet<MonoBehaviour> started = new();
        internal static List<T> All<T>() => GameObject.scene.SelectMany(o => o.components).OfType<T>().ToList();

        // One frame of Time.deltaTime, in the engine's order.
        public static void Frame()
        {
            frame++;
            var behaviours = All<MonoBehaviour>();
            behaviours.FindAll(started.Add).ForEach(b => b.Send("Start"));
            // FixedUpdate runs exactly once a frame here, with physics right after it; Unity may
            // run it zero or several times per rendered frame.
            behaviours.ForEach(b => b.Send("FixedUpdate"));
            All<Rigidbody2D>().ForEach(Move);
            behaviours.ForEach(b => b.Send("Update"));
            foreach (var call in calls.FindAll(c => c.frame <= frame))
            {
                calls.Remove(call);
                call.target.Send(call.method);
            }
        }

        // Gravity, then overlaps: a solid box holds the body on its top.
        static void Move(Rigidbody2D body)
        {
            var t = body.transform;
            body.velocity.y -= 9.81f * Time.deltaTime;
            t.position = (Vector2)t.position + body.velocity * Time.deltaTime;
            var own = body.GetComponent<Collider2D>();
            foreach (var other in All<Collider2D>().Where(c => c.gameObject != body.gameObject))
            {
                if (!own.Overlaps(other.min, other.max))
                {
                    body.touching.Remove(other);
                    continue;
                }
                if (!other.isTrigger)
                {
                    t.position = new Vector2(t.position.x, t.position.y + other.max.y - own.min.y);
                    body.velocity.y = 0;
                }
                // On the first frame of an overlap only.
                if (body.touching.Add(other))
                {
                    object sent = other.isTrigger ? other : new Collision2D(other.gameObject);
                    body.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send(other.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", sent));
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host loads it when the frame is over.
        public static string requested;
        /// <summary>
        /// Unlike Unity, which performs the load itself, this stub only stores the name and loads
        /// nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => requested = sceneName;
    }
}
