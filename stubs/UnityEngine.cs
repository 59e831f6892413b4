// Stand-in for the game engine, not the engine itself: only the members that the scripts in src/ call,
// plus the host's side in Engine (the scenes it can build, the loaded objects, key presses, the stick and
// one frame of the loop). What a script changes is printed to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool loading;
        internal static double time;
        internal static readonly List<(double due, MonoBehaviour owner, IEnumerator routine)> waiting = new List<(double, MonoBehaviour, IEnumerator)>();

        /// <summary>One frame at 30 frames a second; a key pressed before it is down for this frame only.</summary>
        public static void Frame()
        {
            // A fixed 1/30 of a second scaled by timeScale, where Unity measures the real time
            // since the last frame.
            Time.deltaTime = Time.timeScale / 30f;
            time += Time.deltaTime;
            // Awake waits for the next frame here; Unity calls it as soon as an active object's
            // script is added or its scene loads.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awake).ToList())
            {
                b.awake = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.awake && !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList()) Call(b, "Update");
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList()) Call(b, "LateUpdate");
            foreach (var wait in waiting.ToArray())
            {
                if (wait.due > time + 1e-6) continue;
                waiting.Remove(wait);
                if (wait.owner) Step(wait.owner, wait.routine);
            }
            keys.Clear();
        }

        /// <summary>Sends a message, such as OnTriggerEnter, to every script on the object.</summary>
        public static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>()) Call(b, message, args);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>());
        }

        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            // Skipped when an earlier call destroyed the object.
            if (!b) return;
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            // A yielded null, or anything but WaitForSeconds, is due at once and can resume in the
            // same frame; Unity resumes after null on the next frame and waits for a yielded
            // coroutine.
            if (routine.MoveNext())
                waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, routine));
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj is not null && !obj.destroyed;
        }

        /// <summary>
        /// Destroys at once and removes the object from Engine.objects, where Unity waits until the
        /// end of the frame; any Object but a GameObject throws InvalidCastException, though Unity
        /// also destroys components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!Engine.loading) Console.WriteLine(obj.name + ": destroyed");
            GameObject gameObject = (GameObject)obj;
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(gameObject);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((GameObject)obj).kept = true;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (value != active && !Engine.loading) Console.WriteLine(name + (value ? ": shown" : ": hidden"));
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name };
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Collider : Component { }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Later(methodName, time));
        }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Quaternion { }

    public static class Time
    {
        static float scale = 1;
        public static float deltaTime;

        public static float timeScale
        {
            get => scale;
            set
            {
                if (value != scale && !Engine.loading) Console.WriteLine(FormattableString.Invariant($"Time scale: {value}"));
                scale = value;
            }
        }
    }

    public enum KeyCode { Escape, L, E, Q, M }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static float GetAxis(string axisName) => Engine.axes.GetValueOrDefault(axisName);
    }

    public static class Screen
    {
        /// <summary>
        /// Does nothing, where Unity changes the screen resolution.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine(FormattableString.Invariant($"Sound: {clip.name} at {volumeScale * AudioListener.volume}"));
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class Space : Attribute { }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at once, within the call; Unity completes the load in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Console.WriteLine("Loading scene " + sceneBuildIndex + " " + Engine.scenes[sceneBuildIndex].name);
            Engine.loading = true;
            foreach (GameObject o in Engine.objects.Where(o => !o.kept).ToList()) Object.Destroy(o);
            Engine.scenes[sceneBuildIndex].build();
            Engine.loading = false;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        }
    }
}
