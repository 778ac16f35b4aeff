// A plain stand-in for the Unity engine, which can't be had here: not Unity itself, only the
// members that the scripts, the example and the tests call, and a frame loop (Engine) that the
// host drives in place of Unity's player. No rendering, sound or gravity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        /// <summary>
        /// Destruction takes effect at once here, so the object compares equal to null straight
        /// away. Unity destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(go);
            }
        }

        /// <summary>
        /// Only a GameObject is accepted here, and a component throws on the cast. Unity also takes
        /// a component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new();
        internal bool kept;
        public string name;
        public string tag = "Untagged";
        public bool activeInHierarchy { get; private set; } = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeInHierarchy = value;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        // Unity finds Start, Update and OnTriggerEnter2D by name, private ones too.
        internal void Send(string message, params object[] args)
        {
            // Only Start, Update and OnTriggerEnter2D are ever sent. Unlike Unity, Awake and
            // OnEnable are never called.
            if (!destroyed) GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 force;
        internal Vector2? target;

        public void AddForce(Vector2 force) => this.force = this.force + force;

        public void MovePosition(Vector2 position) => target = position;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = .5f;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2(0, 0);

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        // Kept as the angles given, unwrapped, so that a turn past 360 degrees reads back whole.
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Random
    {
        static System.Random generator = new();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // The maximum is excluded.
        public static int Range(int min, int max) => generator.Next(min, max);

        /// <summary>
        /// Unity includes the maximum in its float Range, but NextDouble keeps it out here. Draws
        /// from a seed also differ from Unity's.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s here, whereas Unity's deltaTime follows the real frame
        /// rate.
        /// </summary>
        public static float deltaTime => .02f;
        public static float time => Engine.frame * deltaTime;
    }

    public static class Input
    {
        // What the host holds for each axis.
        public static Dictionary<string, float> axes = new();

        /// <summary>
        /// An unset axis reads 0 here, while Unity throws for an axis name not set up in its input
        /// settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The engine's part: the host registers scene builders, loads a scene and runs frames.
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new();
        internal static List<GameObject> objects = new();
        internal static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new();
        internal static HashSet<(Collider2D, Collider2D)> touching = new();
        internal static int frame;
        internal static string activeScene = "", nextScene;

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            // Only WaitForSeconds is understood. A routine yielding null fails on .seconds,
            // whereas Unity waits one frame on null.
            if (!owner.destroyed && routine.MoveNext()) routines.Add((owner, routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
        }

        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            frame++;
            List<Component> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            foreach (MonoBehaviour m in live.OfType<MonoBehaviour>().Where(m => !m.started))
            {
                m.started = true;
                m.Send("Start");
            }

            // A force acts and a MovePosition lands at the step after the call.
            foreach (Rigidbody2D body in live.OfType<Rigidbody2D>())
            {
                body.velocity = body.velocity + body.force * Time.deltaTime;
                body.force = Vector2.zero;
                Vector2 to = body.target ?? body.transform.position + body.velocity * Time.deltaTime;
                body.transform.position = new Vector3(to.x, to.y, body.transform.position.z);
                body.target = null;
            }

            // Two circles beginning to overlap, one of them a trigger, tell each other's scripts.
            CircleCollider2D[] circles = live.OfType<CircleCollider2D>().ToArray();
            HashSet<(Collider2D, Collider2D)> now = new();
            for (int i = 0; i < circles.Length; i++)
            {
                for (int j = i + 1; j < circles.Length; j++)
                {
                    CircleCollider2D a = circles[i], b = circles[j];
                    if (Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    // Trigger messages go out here even when neither object has a Rigidbody2D.
                    // Unity sends them only if at least one does.
                    if (touching.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
                    a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send("OnTriggerEnter2D", b));
                    b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send("OnTriggerEnter2D", a));
                }
            }
            touching = now;

            foreach (MonoBehaviour m in live.OfType<MonoBehaviour>()) m.Send("Update");
            foreach (var r in routines.Where(r => r.at <= Time.time + 1e-4f).ToList())
            {
                routines.Remove(r);
                Resume(r.owner, r.routine);
            }

            // A scene load takes effect at the end of the frame.
            if (nextScene == null) return;
            objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
            activeScene = nextScene;
            nextScene = null;
            scenes[activeScene]();
        }

        // Ends every object, routine and held key, for a host that starts over.
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            Input.axes.Clear();
            frame = 0;
            nextScene = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public Color color;
    }

    public class Image : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
