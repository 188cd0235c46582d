// Stand-in for the Unity engine's core (UnityEngine): not the engine, only the members that the
// scripts in src/ call, plus Engine, the frame loop and event delivery that example/ and the tests
// drive. No physics, rendering or sound output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Removes a GameObject (with its children) or a single component at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static void DestroyObject(Object obj) => Destroy(obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.position = position;
            foreach (var part in original.components.Where(c => !(c is Transform)))
            {
                var clone = copy.Add(part.GetType());
                for (var t = part.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(clone, field.GetValue(part));
                if (part is Behaviour behaviour) ((Behaviour)clone).enabled = behaviour.enabled;
            }
            Engine.Enable(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal Component Add(Type type)
        {
            var part = (Component)Activator.CreateInstance(type);
            part.gameObject = this;
            part.name = name;
            components.Add(part);
            return part;
        }

        public T AddComponent<T>() where T : Component
        {
            var part = (T)Add(typeof(T));
            if (part is MonoBehaviour script && activeInHierarchy && !Engine.loading) Engine.Enable(script);
            return part;
        }

        /// <summary>
        /// A base type finds a derived component.
        /// </summary>
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Awake (the first time) and OnEnable run when the object becomes active in the hierarchy,
        /// OnDisable when it stops being so; a scene being built is woken when it is complete.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Engine.loading || was == activeInHierarchy) return;
            if (value) Engine.Enable(this); else Engine.Disable(this);
        }

        /// <summary>
        /// Calls the method of that name, private too, on each script of the object: this is how
        /// contacts and animation events are delivered.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) script.Call(methodName, value);
        }

        /// <summary>
        /// The first active object of that name.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        /// <summary>
        /// Looks on this object first, then down its children.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this));

        public static void print(object message) => Console.WriteLine(message);

        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public void Translate(Vector3 translation) => position = position + translation;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * Math.Clamp(t, 0f, 1f);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float SmoothStep(float from, float to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            t = -2f * t * t * t + 3f * t * t;
            return to * t + from * (1f - t);
        }

        public static float PingPong(float t, float length)
        {
            float repeated = t - MathF.Floor(t / (length * 2f)) * length * 2f;
            return length - Math.Abs(repeated - length);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// A blank placeholder: there is no art here.
    /// </summary>
    public class Sprite : Object { }

    public class SerializeField : Attribute { }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    /// <summary>
    /// Kept in memory; DeleteAll gives a fresh device.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int number ? number : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>
        /// Stands in for the browser: prints the URL.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Browser opens " + url);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    /// <summary>
    /// A blank clip: only its length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        float played;

        public void Play() { isPlaying = true; played = 0; }
        public void Stop() => isPlaying = false;

        // A clip that doesn't loop stops by itself once its length has passed.
        internal void Advance(float seconds)
        {
            played += seconds;
            if (isPlaying && !loop && played >= clip.length) isPlaying = false;
        }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    /// <summary>
    /// A contact as the engine's part delivers it: collider is the other object's.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>
    /// The stand-in's own calls: runs frames and delivers clicks, as the engine's player loop and
    /// event system do.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        internal static bool loading;
        internal static int? pendingScene;

        /// <summary>
        /// Runs that many frames of that many seconds each; game time advances by the length times
        /// Time.timeScale. Each frame: Start where due, Update, due Invokes, tweens, sound, then
        /// the frame's destroys and a scene load that is waiting.
        /// </summary>
        public static void Run(int frames, float seconds)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                Time.deltaTime = seconds * Time.timeScale;
                Time.time += Time.deltaTime;
                foreach (var script in Scripts().Where(s => !s.started))
                {
                    script.started = true;
                    script.Call("Start");
                }
                foreach (var script in Scripts()) script.Call("Update");
                foreach (var due in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
                {
                    invokes.Remove(due);
                    if (due.target != null && due.target.gameObject.activeInHierarchy) due.target.Call(due.method);
                }
                tweens.RemoveAll(tween => !tween());
                foreach (var source in objects.SelectMany(o => o.components.OfType<AudioSource>()).ToList()) source.Advance(seconds);
                foreach (var obj in doomed.ToList()) Kill(obj);
                doomed.Clear();
                if (pendingScene is int scene)
                {
                    pendingScene = null;
                    SceneManagement.SceneManager.LoadScene(scene);
                }
            }
        }

        /// <summary>
        /// A click reaches onClick only while the button is enabled and its object active.
        /// </summary>
        public static void Click(Button button)
        {
            if (button != null && button.enabled && button.gameObject.activeInHierarchy) button.onClick.Invoke();
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.awake && s.enabled).ToList();

        internal static void Enable(MonoBehaviour script)
        {
            if (!script.awake)
            {
                script.awake = true;
                script.Call("Awake");
            }
            if (script.enabled) script.Call("OnEnable");
        }

        internal static void Enable(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy) return;
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList()) Enable(script);
            foreach (var child in gameObject.transform.children.ToList()) Enable(child.gameObject);
        }

        internal static void Disable(GameObject gameObject)
        {
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().Where(s => s.awake && s.enabled).ToList()) script.Call("OnDisable");
            foreach (var child in gameObject.transform.children.Where(c => c.gameObject.activeSelf).ToList()) Disable(child.gameObject);
        }

        internal static void Kill(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.children.ToList()) Kill(child.gameObject);
                gameObject.transform.SetParent(null);
                gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }
}
