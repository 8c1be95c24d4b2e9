// A plain stand-in for the Unity engine, not the engine: only the members that src/ calls,
// and the loaded scene's objects that the host (example/Program.cs) lays out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        // The engine's log goes to standard error, apart from what the host prints.
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        // Every frame is one fixed step.
        public const float deltaTime = 0.02f;
    }

    public static class Input
    {
        // What the host holds down for the current frame.
        public static float horizontal;
        public static bool jump;

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && jump;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject
    {
        // The objects of the loaded scene; the host clears it to load another.
        public static List<GameObject> scene = new List<GameObject>();

        public string name, tag;
        public int layer;
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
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
        internal List<(int frame, string method)> invokes = new List<(int, string)>();

        public void Invoke(string methodName, float time) => invokes.Add((Engine.frame + (int)MathF.Round(time / Time.deltaTime), methodName));

        // Messages are found by name, private ones too, as the engine does.
        internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal HashSet<Collider2D> touching = new HashSet<Collider2D>();

        // Mass 1, applied over one step.
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public class Collider2D : Component
    {
        public Vector2 offset, size;
        public bool isTrigger;

        internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;

        // A hit stands for true, none for false.
        public static implicit operator bool(Collider2D collider) => collider is not null;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Animator : Component
    {
        // Every value set, by name, for the host and tests to read.
        public Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, LayerMask layerMask)
        {
            var min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
            var max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
            return Engine.All<Collider2D>().FirstOrDefault(c => (layerMask.value & 1 << c.gameObject.layer) != 0 && Overlaps(c.min, c.max, min, max));
        }

        internal static bool Overlaps(Vector2 minA, Vector2 maxA, Vector2 minB, Vector2 maxB) => minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y;
    }

    public static class Engine
    {
        internal static int frame;

        internal static List<T> All<T>() => GameObject.scene.SelectMany(o => o.components).OfType<T>().ToList();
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
        // The scene asked for; the host loads it when the frame is over.
        public static string requested;

        public static void LoadScene(string sceneName) => requested = sceneName;
    }
}
