// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call, plus
// Engine, the little that a host needs to register and load scenes, run frames and deliver triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        public static implicit operator bool(Object o) => o != null;
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Deactivating stops the coroutines of every behaviour on the object and below it.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
                foreach (var b in GetComponentsInChildren<MonoBehaviour>(true)) b.StopAllCoroutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>The object itself, then its children depth first; inactive ones only when asked for.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component =>
            !includeInactive && !activeInHierarchy ? new T[0] : GetComponents<T>().Concat(transform.children
                .SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T GetComponentInParent<T>() where T : Component =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component => gameObject.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field, unlike Unity, where position is the world position and follows the parent
        /// chain. Here, moving a parent never moves its children, and SetParent leaves the value
        /// unchanged.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Takes the child out of its old parent and puts it last under the new one.</summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<(IEnumerator routine, double at)> routines = new List<(IEnumerator, double)>();

        /// <summary>Runs the coroutine at once up to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine) => Step(routine);

        public void StopAllCoroutines() => routines.Clear();

        void Step(IEnumerator routine)
        {
            // A routine that yields null is stored as already due. If it was started during Start
            // or Update, it resumes in the same frame's coroutine pass. Unity would resume it only
            // after the next frame's Update.
            if (routine.MoveNext())
                routines.Add((routine, Engine.clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0) - 1e-4));
        }

        internal void ResumeCoroutines()
        {
            foreach (var r in routines.ToArray())
                if (Engine.clock >= r.at && routines.Remove(r)) Step(r.routine);
        }

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main =>
            Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Unlike Unity, no camera projection is used. The ray starts at the screen point itself
        /// with z 0 and always points along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector2 position) => new Ray(new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log(name + " plays " + clip);
        public void Play() => Debug.Log(name + " plays its clip");
        public void Stop() => Debug.Log(name + " stops");
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// Unlike Unity, where Play returns a bool and isPlaying turns false when the clip ends,
        /// isPlaying stays true once set.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static KeyCode[] keys = new KeyCode[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadLevel(string name)
        {
            int index = Engine.scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.Log("Error: scene '" + name + "' is not in the build");
            else LoadLevel(index);
        }

        public static void LoadLevel(int index) => Engine.pending = index;

        public static void Quit() => Engine.quit = true;

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in this dictionary only for the process and only ints are kept. Unity's
        /// PlayerPrefs persist between runs and also hold floats and strings.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static int Max(int a, int b) => Math.Max(a, b);

        /// <summary>A critically damped spring toward target that arrives in about smoothTime.</summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Same spring formula as Unity's, but without its maxSpeed clamp or its check against
            // overshooting target. The step is always Time.deltaTime.
            float omega = 2f / Math.Max(0.0001f, smoothTime), x = omega * Time.deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target, temp = (currentVelocity + omega * change) * Time.deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * exp;
            return target + (change + temp) * exp;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The host's side of the engine: scenes by build index, frames and triggers.</summary>
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static int pending = -1;
        internal static double clock;

        /// <summary>Every object of the scene goes and the new scene's objects are made.</summary>
        public static void Load(int index)
        {
            pending = -1;
            objects.Clear();
            Application.loadedLevel = index;
            scenes[index].build();
        }

        /// <summary>One frame: a pending load, then Start, Update and coroutines on active behaviours.</summary>
        public static void Frame(float seconds, Touch[] touches = null, params KeyCode[] keys)
        {
            if (pending >= 0) Load(pending);
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            Input.touches = touches ?? new Touch[0];
            Input.keys = keys;
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
            foreach (var b in behaviours.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy)) b.Send("Update");
            foreach (var b in behaviours.Where(b => b.gameObject.activeInHierarchy)) b.ResumeCoroutines();
        }

        /// <summary>The physics engine's OnTriggerEnter or OnTriggerExit on the trigger's behaviours, with other's collider.</summary>
        public static void Trigger(GameObject other, GameObject trigger, bool enter)
        {
            Collider a = other.GetComponent<Collider>(), b = trigger.GetComponent<Collider>();
            if (a.enabled && b.enabled && other.activeInHierarchy && trigger.activeInHierarchy)
                foreach (var m in trigger.GetComponents<MonoBehaviour>()) m.Send(enter ? "OnTriggerEnter" : "OnTriggerExit", a);
        }
    }
}
