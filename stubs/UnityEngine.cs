// Stand-in for the Unity engine, which is not rebuilt here: the types the game's scripts use and what
// running them needs, no more. Scenes are built in code; there is no rendering, physics, sound or input.
// World position and rotation follow the parents; scale does not. Engine.RunFrame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    // Destroys a GameObject with its children at once (Unity waits for the frame's end).
    public static void Destroy(Object obj)
    {
        // Only a GameObject can be passed; a component fails this cast, whereas Unity's Destroy
        // removes just that component.
        GameObject gameObject = (GameObject)obj;
        if (gameObject.destroyed)
        {
            return;
        }
        gameObject.SetActive(false);
        gameObject.transform.parent?.children.Remove(gameObject.transform);
        foreach (GameObject g in gameObject.Tree(false))
        {
            g.destroyed = true;
            GameObject.scene.Remove(g);
        }
    }

    // Copies name and tag: the placeholders that Resources hands out have nothing else.
    public static Object Instantiate(Object original)
    {
        return new GameObject(original.name + "(Clone)") { tag = ((GameObject)original).tag };
    }

    public static T FindObjectOfType<T>()
    {
        return GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal bool destroyed;
    public string tag = "Untagged";
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name) : this(name, true)
    {
    }

    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (inScene)
        {
            scene.Add(this);
        }
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    // Awake (once) and OnEnable, or OnDisable, for the scripts of each object whose activeInHierarchy changes.
    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        activeSelf = value;
        if (was != activeInHierarchy)
        {
            foreach (Behaviour b in Tree(true).SelectMany(g => g.components.OfType<Behaviour>()).ToList())
            {
                b.Activate(value);
            }
        }
    }

    internal IEnumerable<GameObject> Tree(bool activeOnly)
    {
        return new[] { this }.Concat(transform.children.Where(c => !activeOnly || c.gameObject.activeSelf)
            .SelectMany(c => c.gameObject.Tree(activeOnly)));
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            if (GetComponent(required.type) == null)
            {
                AddComponent(required.type);
            }
        }
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        if (transform != null && activeInHierarchy && component is Behaviour behaviour)
        {
            behaviour.Activate(true);
        }
        return component;
    }

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => Tree(true).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    /// <summary>
    /// A tag that is not defined gives null here, whereas Unity throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    /// <summary>
    /// Matches the whole name only; Unity's Find also reads a name that contains slashes as a path
    /// through the hierarchy.
    /// </summary>
    public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

    // Calls the method on each of the object's scripts that has it, public or not.
    public void SendMessage(string methodName, object value = null)
    {
        // A method that no script has is skipped silently, whereas Unity's default option logs an
        // error when a message finds no receiver.
        foreach (Behaviour b in components.OfType<Behaviour>().ToList())
        {
            b.Send(methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public Renderer renderer => GetComponent<Renderer>();
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public override string name
    {
        get => gameObject.name;
        set => gameObject.name = value;
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class RequireComponent(Type type) : Attribute
{
    public Type type = type;
}

public class Behaviour : Component
{
    private bool isEnabled = true;
    internal bool awake;
    internal bool started;

    public bool enabled
    {
        get => isEnabled;
        set
        {
            if (isEnabled != value)
            {
                isEnabled = value;
                if (awake && gameObject.activeInHierarchy)
                {
                    Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    internal bool Live => !gameObject.destroyed && gameObject.activeInHierarchy;

    internal void Activate(bool on)
    {
        if (on && !awake)
        {
            awake = true;
            Send("Awake");
        }
        if (isEnabled)
        {
            Send(on ? "OnEnable" : "OnDisable");
        }
    }

    internal void Send(string method, object value = null)
    {
        MethodInfo m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
    }
}

public class MonoBehaviour : Behaviour
{
    private class Routine
    {
        public IEnumerator steps;
        public double since;
        public float wait;
        public string invoke;
    }

    private List<Routine> routines = new List<Routine>();

    // Runs to the first yield now; then null waits a frame and WaitForSeconds its seconds.
    public void StartCoroutine(IEnumerator routine)
    {
        Routine r = new Routine { steps = routine };
        if (Advance(r))
        {
            routines.Add(r);
        }
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        StartCoroutine(Repeat(methodName, time, repeatRate));
        routines[^1].invoke = methodName;
    }

    public void CancelInvoke(string methodName)
    {
        routines.RemoveAll(r => r.invoke == methodName);
    }

    private IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            Send(methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }

    private bool Advance(Routine r)
    {
        if (!r.steps.MoveNext())
        {
            return false;
        }
        r.since = Engine.now;
        r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0f;
        return true;
    }

    internal void Step()
    {
        foreach (Routine r in routines.ToList())
        {
            // A routine whose object is inactive waits here and resumes later, whereas Unity stops
            // an object's coroutines when the object is deactivated.
            if (Live && Engine.now > r.since && Engine.now - r.since >= r.wait - 1e-4 && !Advance(r))
            {
                routines.Remove(r);
            }
        }
    }
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public static class Engine
{
    internal static double now;

    // One frame of the given seconds: Start where due, Update, coroutines and invokes, tweens, LateUpdate.
    public static void RunFrame(float seconds)
    {
        Time.deltaTime = seconds;
        now += seconds;
        Each(b => { if (!b.started) { b.started = true; b.Send("Start"); } });
        Each(b => b.Send("Update"));
        foreach (MonoBehaviour b in Behaviours().OfType<MonoBehaviour>())
        {
            b.Step();
        }
        Holoville.HOTween.HOTween.Step(seconds);
        Each(b => b.Send("LateUpdate"));
    }

    private static List<Behaviour> Behaviours() => GameObject.scene.SelectMany(g => g.components.OfType<Behaviour>()).ToList();

    private static void Each(Action<Behaviour> call)
    {
        foreach (Behaviour b in Behaviours().Where(b => b.Live && b.enabled))
        {
            call(b);
        }
    }
}

public class Transform : Component
{
    private Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    // Keeps the world position and rotation, as in Unity.
    public Transform parent
    {
        get => parentTransform;
        set
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 eulerAngles => rotation.eulerAngles;

    // Along the object's own axes.
    public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    // Equal within 1e-5, as Unity compares vectors.
    public static bool operator ==(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) < 1e-10f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object other) => other is Vector3 v && this == v;
    /// <summary>
    /// Every vector hashes to 0, unlike Unity's hash built from the components, so hashed
    /// collections of vectors degrade to linear search.
    /// </summary>
    public override int GetHashCode() => 0;
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion(float x, float y, float z, float w)
{
    public float x = x, y = y, z = z, w = w;

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

    // Unity's order: z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

    private static Quaternion Axis(float ax, float ay, float az, float degrees)
    {
        float s = (float)Math.Sin(degrees * Math.PI / 360);
        return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
    }

    // Each angle in [0, 360).
    public Vector3 eulerAngles => new Vector3(Degrees(Math.Asin(Math.Clamp(2.0 * (x * w - y * z), -1, 1))),
        Degrees(Math.Atan2(2.0 * (x * z + y * w), 1 - 2.0 * (x * x + y * y))), Degrees(Math.Atan2(2.0 * (x * y + z * w), 1 - 2.0 * (x * x + z * z))));

    private static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
        return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
    }
}

public struct Color(float r, float g, float b, float a)
{
    public float r = r, g = g, b = b, a = a;

    public static Color white => new Color(1, 1, 1, 1);
    public override string ToString() => FormattableString.Invariant($"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})");
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory for this process, whereas Unity writes them to storage that
    /// outlasts it.
    /// </summary>
    private static Dictionary<string, int> ints = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
    public static void SetInt(string key, int value) => ints[key] = value;
    public static bool HasKey(string key) => ints.ContainsKey(key);
    public static void DeleteAll() => ints.Clear();
}

public static class Resources
{
    // Prefabs are not written: a blank placeholder named by its path, outside the scene.
    public static Object Load(string path) => new GameObject(path, false);
}

public static class Application
{
    public static string loadedLevelName = "";
    public static string openedURL;

    // The scene's objects end; the host builds the new scene's.
    public static void LoadLevel(string name)
    {
        // Destroys every object at once, with no DontDestroyOnLoad exception, and switches the
        // name in the same call, whereas Unity completes a load in the next frame.
        GameObject.scene.ToList().ForEach(Object.Destroy);
        loadedLevelName = name;
    }

    public static void OpenURL(string url)
    {
        // Only records and logs the address, whereas Unity opens it with the system's handler.
        openedURL = url;
        Debug.Log("OpenURL " + url);
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random
{
    private static System.Random random = new System.Random();

    /// <summary>
    /// Never returns max, because NextDouble stays below 1, whereas Unity's float Range includes
    /// max.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Time
{
    public static float deltaTime;
}

public class Renderer : Component
{
    public bool enabled = true;
}

public class AudioSource : Component
{
    public float volume = 1f, pitch = 1f;
    public bool loop;
}

public class Light : Component;

public class Camera : Component;

public class WheelCollider : Component
{
    public float steerAngle;
}

public class Rigidbody : Component
{
    public Vector3 centerOfMass;
}

public class Collision(GameObject other)
{
    public GameObject gameObject = other;
}
