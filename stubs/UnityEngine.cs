// Stand-in for the Unity engine: objects, components, time, input, saved prefs, scene loading and the
// player loop that the host drives. Only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity
        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t) => PlayerLoop.destroys.Add((obj, Time.time + t));

        internal virtual void Kill() => destroyed = true;

        // Clones the object with its components' field values, then Awakes them
        public static GameObject Instantiate(GameObject original)
        {
            // Only the root object's own components are copied, as shallow copies, and no children
            // are cloned; Unity's Instantiate clones the whole hierarchy.
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = original.transform.position;
            foreach (Component c in original.components.Skip(1))
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            PlayerLoop.AwakeAll();
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        /// <summary>
        /// Switching an object off sends no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                PlayerLoop.AwakeAll();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            PlayerLoop.AwakeAll();
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        internal override void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.Kill());
            transform.children.ForEach(c => c.gameObject.Kill());
            PlayerLoop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Calls a method of the script by name, private ones too
        internal void Send(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);

        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            // A null parent throws here, and the old parent keeps this transform among its
            // children; Unity accepts null to unparent and removes the child from its old parent.
            set { parentTransform = value; value.children.Add(this); }
        }

        public Transform GetChild(int index) => children[index];
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => MathF.Sqrt(x * x + y * y);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        internal static float time;
        internal static int frameCount;
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static List<KeyCode> keys = new List<KeyCode>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// The height is fixed at 1920 here, while Unity reports the real screen height.
        /// </summary>
        public static int height = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Saved ints and floats, kept in memory
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    // The player loop (not a Unity API): the host builds scenes, runs frames, queues input and raises collisions
    public static class PlayerLoop
    {
        public const float frameTime = 1f / 30f;
        public static List<GameObject> objects = new List<GameObject>();
        public static Action<int> sceneBuilder;
        internal static bool building;
        internal static List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static List<Touch> nextTouches = new List<Touch>();
        static List<KeyCode> nextKeys = new List<KeyCode>();

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        // Awake for the scripts of active objects, once the scene is built
        internal static void AwakeAll()
        {
            if (building)
                return;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken).ToArray())
            {
                b.awoken = true;
                b.Send("Awake");
            }
        }

        internal static void Build(int index)
        {
            foreach (GameObject o in objects.ToArray())
                o.Kill();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            building = true;
            sceneBuilder(index);
            building = false;
            AwakeAll();
        }

        // Runs a coroutine up to its next yield
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f), Time.frameCount));
        }

        public static void Touch(float y) => nextTouches.Add(new Touch { position = new Vector2(0f, y), phase = TouchPhase.Began });

        public static void Key(KeyCode key) => nextKeys.Add(key);

        public static void Collide(GameObject a, GameObject b)
        {
            foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour>().ToArray())
                m.Send("OnCollisionEnter2D", new Collision2D { gameObject = b });
            foreach (MonoBehaviour m in b.components.OfType<MonoBehaviour>().ToArray())
                m.Send("OnCollisionEnter2D", new Collision2D { gameObject = a });
        }

        /// <summary>
        /// The order here is Start, Update, LateUpdate, one physics step, then coroutines, Invokes
        /// and timed destroys; Unity runs physics before Update at a fixed timestep and resumes
        /// coroutines between Update and LateUpdate.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Input.touches = nextTouches;
            Input.keys = nextKeys;
            nextTouches = new List<Touch>();
            nextKeys = new List<KeyCode>();

            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started).ToArray())
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled))
                b.Send("Update");
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled))
                b.Send("LateUpdate");
            foreach (GameObject o in objects.ToArray().Where(o => o.activeInHierarchy))
                o.GetComponent<Rigidbody2D>()?.Step();
            // A waiting coroutine resumes even if its object was switched off, while Unity stops
            // coroutines when their GameObject is deactivated.
            foreach (var r in routines.ToArray().Where(r => r.frame < Time.frameCount && Time.time >= r.at))
            {
                routines.Remove(r);
                if (r.owner != null)
                    Resume(r.owner, r.routine);
            }
            foreach (var i in invokes.ToArray().Where(i => Time.time >= i.at))
            {
                invokes.Remove(i);
                if (i.owner != null)
                    i.owner.Send(i.method);
            }
            foreach (var d in destroys.ToArray().Where(d => Time.time >= d.at))
            {
                destroys.Remove(d);
                d.obj.Kill();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // Loading destroys the scene's objects and builds the new one through the host's scene builder
    public static class SceneManager
    {
        static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>
        /// The scene is rebuilt within this call, while Unity completes LoadScene in the next
        /// frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            PlayerLoop.Build(sceneBuildIndex);
        }
    }
}
