// Stand-in for the Unity engine's object model and frame loop (UnityEngine.Object, GameObject,
// Component, MonoBehaviour, Transform, Instantiate/Destroy, Awake/Start/Update, Invoke and
// coroutines). Engine is the host's handle: Step runs one frame, Clear empties everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in the engine, a destroyed object tests false and equals null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, Quaternion.identity, null);

        // Copies the object with its children and components; fields that point inside the
        // copied hierarchy are pointed at the copies.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Copy(original, parent, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Array a)
                        {
                            a = (Array)a.Clone();
                            for (int i = 0; i < a.Length; i++)
                                if (a.GetValue(i) is object e && map.TryGetValue(e, out object r)) a.SetValue(r, i);
                            f.SetValue(c, a);
                        }
                        else if (v != null && map.TryGetValue(v, out object r)) f.SetValue(c, r);
                    }
            copy.Wake();
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
            g.transform.parent = parent;
            g.transform.eulerAngles = o.transform.eulerAngles;
            g.transform.localScale = o.transform.localScale;
            map[o] = g;
            map[o.transform] = g.transform;
            foreach (var c in o.components.Where(c => !(c is Transform)))
            {
                Component k = c.Clone();
                k.gameObject = g;
                k.awoken = k.started = false;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var child in o.transform.children.ToList())
                Copy(child.gameObject, g.transform, map).transform.position = child.position;
            return g;
        }

        /// <summary>
        /// With no delay, the object goes at once and tests as null for the rest of the frame.
        /// Unity removes it only at the end of the frame. A delayed destroy is a timer that runs
        /// even if the caller is gone.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0f)
            {
                Engine.timers.Add(new Timer { due = Time.time + t, run = () => Destroy(obj) });
                return;
            }
            if (!obj) return;
            if (obj is GameObject g)
            {
                g.transform.parent = null;
                g.Kill();
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake is called here, on activation. Unity would also call OnEnable, and OnDisable
        /// on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        // Awake for each component not yet awoken, once the object is active in the hierarchy.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToList()) c.Wake();
            foreach (var child in transform.children.ToList()) child.gameObject.Wake();
        }

        /// <summary>
        /// No OnDestroy is called on the components, unlike Unity.
        /// </summary>
        internal void Kill()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children) child.gameObject.Kill();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) c.Wake();
            return c;
        }

        public T GetComponent<T>() where T : Component =>
            destroyed ? throw new MissingReferenceException(name + " has been destroyed") : components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag with no object gives null, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        // Calls the named method, private or public, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToList()) c.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return null;
        }

        internal virtual Component Clone() => (Component)MemberwiseClone();

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        internal object Call(string method, object arg = null)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool Runs => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Schedule(methodName, Time.time + time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Schedule(methodName, Time.time + time, repeatRate);
        public void CancelInvoke(string methodName = null) =>
            Engine.timers.RemoveAll(t => ReferenceEquals(t.owner, this) && t.invoke != null && (methodName == null || t.invoke == methodName));

        void Schedule(string methodName, float due, float repeatRate) =>
            Engine.timers.Add(new Timer
            {
                due = due, owner = this, invoke = methodName,
                run = () => { if (repeatRate > 0f) Schedule(methodName, due + repeatRate, repeatRate); Call(methodName); }
            });

        /// <summary>
        /// A yield that is not a WaitForSeconds resumes in the timer pass of the same step when
        /// started from Start or Update, where Unity waits for the next frame. Deactivating the
        /// object does not stop the routine; only destroying the script does.
        /// </summary>
        public void StartCoroutine(string methodName) => Resume((IEnumerator)Call(methodName));

        void Resume(IEnumerator routine)
        {
            if (!this || !routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            Engine.timers.Add(new Timer { due = Time.time + wait, owner = this, run = () => Resume(routine) });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 forward
        {
            get
            {
                float pitch = eulerAngles.x * Mathf.Deg2Rad, yaw = eulerAngles.y * Mathf.Deg2Rad;
                return new Vector3(MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
            }
        }

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 k = axis.normalized, v = position - point;
            float a = angle * Mathf.Deg2Rad;
            position = point + v * MathF.Cos(a) + Vector3.Cross(k, v) * MathF.Sin(a) + k * (Vector3.Dot(k, v) * (1 - MathF.Cos(a)));
            eulerAngles += k * angle;
        }

        /// <summary>
        /// relativeTo is ignored and the move is always in world axes. Unity turns the move by the
        /// object's rotation for Space.Self.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo) => position += translation;

        /// <summary>
        /// worldUp is ignored and roll is always zero.
        /// </summary>
        public void LookAt(Transform target, Vector3 worldUp)
        {
            Vector3 d = target.position - position;
            eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    internal class Timer
    {
        internal float due;
        internal MonoBehaviour owner;
        internal string invoke;
        internal Action run;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();

        // One frame of the given length: Start where due, Update, due timers and coroutines, then
        // a pending scene load.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = objects.ToList().SelectMany(o => o.components.OfType<Behaviour>()).ToList();
            foreach (var b in live.Where(b => !b.started && b.Runs))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in live.Where(b => b.started && b.Runs)) b.Call("Update");
            foreach (var t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
                if (timers.Remove(t) && (t.owner is null || t.owner)) t.run();
            SceneManager.LoadPending();
            Input.EndFrame();
        }

        public static void Clear()
        {
            foreach (var o in objects.ToList()) o.Kill();
            timers.Clear();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            SceneManager.Clear();
            Input.Clear();
            AppLovin.loaded = false;
            Vungle.Clear();
            Advertisements.Advertisement.outcome = Advertisements.ShowResult.Finished;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves them.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform { Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// This is always LinuxPlayer, whatever machine runs the host.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    // The mouse, set by the host between frames.
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly bool[] held = new bool[3], heldLastFrame = new bool[3];

        public static void SetMouseButton(int button, bool down) => held[button] = down;
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => held[button] && !heldLastFrame[button];
        internal static void EndFrame() => held.CopyTo(heldLastFrame, 0);

        internal static void Clear()
        {
            mousePosition = Vector3.zero;
            Array.Clear(held);
            Array.Clear(heldLastFrame);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
