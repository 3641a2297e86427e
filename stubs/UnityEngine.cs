// Stand-in for the Unity engine (UnityEngine), not Unity itself: plain objects and components, a frame loop
// with the lifecycle calls and Invoke, circle triggers, timed audio, and axes set by the host. Only the members
// the project's scripts call, and what a host needs to build a scene and read it (Engine, Input.SetAxis, parent,
// drag, GetBool, activeSelf).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.Events;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Only a null reference is false here; in Unity, an object that was destroyed, for example by
    /// a scene load, also tests false.
    /// </summary>
    public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

    public static void DontDestroyOnLoad(Object target) =>
        ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

    public static T FindObjectOfType<T>() => GameObject.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new List<GameObject>();
    readonly List<Component> components = new List<Component>();
    internal bool kept;
    public string name;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
    public Transform transform { get; }

    public GameObject(string name = "New Game Object")
    {
        this.name = name;
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    internal static List<GameObject> Live() => all.Where(g => g.activeInHierarchy).ToList();

    internal IEnumerable<Component> Components => components;

    public T AddComponent<T>() where T : Component, new()
    {
        // Unity calls Awake during AddComponent, and OnEnable too on an active object; here both
        // wait for the next Engine.Run frame.
        T component = new T { gameObject = this };
        // As Unity's serializer does, public events and arrays start empty rather than null.
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.GetValue(component) == null))
        {
            if (field.FieldType == typeof(UnityEvent)) field.SetValue(component, new UnityEvent());
            if (field.FieldType.IsArray) field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
        }
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Deactivating calls no OnDisable here, and activating skips the behaviours on child objects.
    /// Unity calls OnDisable, and calls OnEnable down the hierarchy.
    /// </summary>
    public void SetActive(bool value)
    {
        bool was = activeSelf;
        activeSelf = value;
        if (value && !was)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) b.Call("OnEnable");
        }
    }

    public static GameObject Find(string name) => Live().FirstOrDefault(g => g.name == name);

    public static GameObject FindGameObjectWithTag(string tag) => Live().FirstOrDefault(g => g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Inactive children count here; Unity's default GetComponentInChildren skips components on
    /// inactive objects.
    /// </summary>
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>() =>
        transform.Tree().SelectMany(t => t.gameObject.Components.OfType<T>()).ToArray();
}

public class Transform : Component
{
    readonly List<Transform> children = new List<Transform>();
    Transform parentTransform;
    Vector3 euler;
    /// <summary>World position; a child does not move with its parent here.</summary>
    public Vector3 position;

    /// <summary>Euler angles in degrees, each kept in [0, 360) as Unity reports them.</summary>
    public Vector3 rotation
    {
        get => euler;
        set => euler = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360);
    }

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

    public Transform root => parent ? parent.root : this;

    /// <summary>
    /// Matches a direct child's name only; Unity's Transform.Find also takes a path such as "a/b".
    /// </summary>
    public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

    internal IEnumerable<Transform> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    internal bool awoken, started;

    internal void Call(string method, params object[] args)
    {
        if (!methods.TryGetValue((GetType(), method), out MethodInfo m))
        {
            methods[(GetType(), method)] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
}

/// <summary>
/// Host side: runs Unity's player loop frame by frame, and clears everything between runs.
/// </summary>
public static class Engine
{
    internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

    static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
        objects.SelectMany(g => g.Components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Time.frame++;
            // Awake here runs even on inactive objects and never on a disabled script. Unity
            // instead waits for the object to be active, and it wakes disabled scripts too.
            foreach (MonoBehaviour b in Behaviours(GameObject.all.ToList()).Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Call("Awake");
                if (b.gameObject.activeInHierarchy) b.Call("OnEnable");
            }
            foreach (MonoBehaviour b in Behaviours(GameObject.Live()).Where(b => b.awoken && !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in Behaviours(GameObject.Live()).Where(b => b.started)) b.Call("FixedUpdate");
            Rigidbody2D.Step();
            foreach (MonoBehaviour b in Behaviours(GameObject.Live()).Where(b => b.started)) b.Call("Update");
            Tween.StepAll(Time.deltaTime);
            foreach (var call in invokes.Where(c => c.due <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (GameObject.all.Contains(call.target.gameObject)) call.target.Call(call.method);
            }
        }
    }

    public static void Reset()
    {
        GameObject.all.Clear();
        invokes.Clear();
        Tween.all.Clear();
        Input.axes.Clear();
        Rigidbody2D.touching.Clear();
        Time.frame = 0;
        SceneManagement.SceneManager.active = "";
    }
}

public static class Time
{
    internal static int frame;
    /// <summary>
    /// A fixed step here, whereas Unity's deltaTime varies from frame to frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float time => frame * deltaTime;
}

public static class Input
{
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    /// <summary>
    /// An axis that was never set gives 0 here; Unity throws an ArgumentException for an axis that
    /// is not set up.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

    /// <summary>Host side: what the keys or the stick hold on that axis.</summary>
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : zero;

    public static Vector2 operator *(float d, Vector2 v) => new Vector2(d * v.x, d * v.y);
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

    public static float Distance(Vector3 a, Vector3 b) =>
        MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public class Sprite : Object { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color = new Color(1, 1, 1, 1);
    public int sortingOrder;
}

public class Camera : Behaviour
{
    public float orthographicSize = 5;
}

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => bools[name] = value;

    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class AudioClip : Object
{
    public float length { get; set; }
}

/// <summary>Plays nothing aloud: a sound only keeps isPlaying true for its clip's length.</summary>
public class AudioSource : Behaviour
{
    float until;
    public AudioClip clip;
    public float volume = 1;
    public bool isPlaying => Time.time < until;

    public void Play() => PlayOneShot(clip);

    public void PlayOneShot(AudioClip clip)
    {
        if (clip) until = Math.Max(until, Time.time + clip.length);
    }
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
}

/// <summary>
/// Mass 1: forces change the velocity, drag slows it, and the velocity moves the object. Its own circle's
/// entry into another enabled circle, one of them a trigger, calls OnTriggerEnter2D on both objects.
/// </summary>
public class Rigidbody2D : Component
{
    internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    Vector2 force;
    public Vector2 velocity;
    public float drag;

    public void AddForce(Vector2 force) => this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);

    internal static void Step()
    {
        float dt = Time.deltaTime;
        List<GameObject> live = GameObject.Live();
        var now = new HashSet<(Collider2D, Collider2D)>();
        foreach (Rigidbody2D rb in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(rb => rb).ToList())
        {
            float damping = 1 + rb.drag * dt;
            rb.velocity = new Vector2((rb.velocity.x + rb.force.x * dt) / damping, (rb.velocity.y + rb.force.y * dt) / damping);
            rb.force = Vector2.zero;
            Vector3 p = rb.transform.position;
            rb.transform.position = new Vector3(p.x + rb.velocity.x * dt, p.y + rb.velocity.y * dt, p.z);

            CircleCollider2D own = rb.GetComponent<CircleCollider2D>();
            if (!own || !own.enabled) continue;
            foreach (CircleCollider2D other in live.Where(g => g != rb.gameObject).SelectMany(g => g.Components.OfType<CircleCollider2D>()).ToList())
            {
                Vector3 a = own.transform.position, b = other.transform.position;
                // Non-trigger circles pass through each other here; in Unity, two such colliders
                // with a body would collide.
                bool overlap = other.enabled && (own.isTrigger || other.isTrigger)
                    && new Vector2(a.x - b.x, a.y - b.y).magnitude < own.radius + other.radius;
                if (!overlap || !now.Add((own, other)) || touching.Contains((own, other))) continue;
                foreach (MonoBehaviour m in rb.gameObject.Components.OfType<MonoBehaviour>().ToList()) m.Call("OnTriggerEnter2D", other);
                foreach (MonoBehaviour m in other.gameObject.Components.OfType<MonoBehaviour>().ToList()) m.Call("OnTriggerEnter2D", own);
            }
        }
        touching = now;
    }
}

public class TooltipAttribute : Attribute
{
    public TooltipAttribute(string tooltip) { }
}

public class HideInInspectorAttribute : Attribute { }

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max) { }
}
