// Stand-in for the Unity engine, not Unity itself: only the members that src/ and example/ call,
// and Host, the player's loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion identity => default;

    /// <summary>
    /// Only the given angles are stored, unchanged: Euler(0, -90, 0).eulerAngles.y reads -90 here,
    /// whereas Unity keeps a rotation and returns its angles in 0 to 360, here 270.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public enum ForceMode { Force, VelocityChange }

public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

public enum KeyCode { Escape }

public class Object
{
    public string name;
    internal bool destroyed;

    // As in Unity, a destroyed object, or one on a destroyed GameObject, compares equal to null.
    static bool Dead(Object o) => o is null || o.destroyed || o is Component c && c.gameObject.destroyed;

    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original's name; Unity adds "(Clone)" to it and also copies child
        // objects, which this stub does not have.
        GameObject copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.localScale = original.transform.localScale;
        foreach (Component component in original.components.Skip(1))
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0f)
    {
        if (t > 0f)
        {
            Host.At(t, obj, () => Destroy(obj));
        }
        else if (obj is not null)
        {
            // The object is removed at once; Unity delays the actual destruction until after the
            // current Update loop.
            obj.destroyed = true;
            Host.Objects.Remove(obj);
        }
    }

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

    public static T FindObjectOfType<T>() => Host.Find<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    internal bool kept;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Host.Objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

    public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects.Where(o => o.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public string tag => gameObject.tag;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localScale = new(1f, 1f, 1f);
}

public class Collider : Component
{
}

public class Collision
{
    public Collider collider;
}

public class Rigidbody : Component
{
    public float mass = 1f;
    public Vector3 velocity;
    public RigidbodyConstraints constraints;

    public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
    {
        // Velocity changes at once by force times deltaTime over mass; Unity applies forces during
        // its next physics step and also adds gravity, which nothing here does.
        float k = mode == ForceMode.Force ? Time.deltaTime / mass : 1f;
        velocity += new Vector3(x * k, y * k, z * k);
    }
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool awoken, started;

    public void Invoke(string methodName, float time) => Host.At(time, this, () => Host.Send(this, methodName));
}

public static class Input
{
    internal static string[] held = { };

    public static bool GetKey(string name) => held.Contains(name);

    public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02, Unity's default fixed timestep; in Unity, deltaTime in Update is the time the
    /// last frame took.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Random
{
    static readonly System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public static class Application
{
    public static void Quit() => Host.Running = false;
}

// Each key is kept in a plain file of its own in the working folder, so it outlasts a restart.
public static class PlayerPrefs
{
    public static int GetInt(string key, int defaultValue) => File.Exists(key + ".pref") ? int.Parse(File.ReadAllText(key + ".pref")) : defaultValue;

    public static void SetInt(string key, int value) => File.WriteAllText(key + ".pref", value.ToString());

    public static void DeleteKey(string key) => File.Delete(key + ".pref");
}

// The host's loop: the build list, and one frame at a time with the keys held.
public static class Host
{
    public static readonly List<(string name, Action build)> Scenes = new();
    public static bool Running;
    public static readonly List<GameObject> Objects = new();
    internal static int active, pending = -1;
    static int frame;
    static readonly List<(int frame, Object owner, Action act)> timers = new();
    static readonly HashSet<(Rigidbody, Collider)> touching = new();

    // A prefab is an asset, in no scene: only its copies are found and hit.
    public static GameObject Prefab(GameObject obj)
    {
        Objects.Remove(obj);
        return obj;
    }

    // Destroys every object, kept or not, and loads the first scene.
    public static void Boot()
    {
        Objects.ForEach(o => o.kept = false);
        Running = true;
        Load(0);
    }

    public static void Frame(params string[] keys)
    {
        if (!Running)
        {
            return;
        }
        frame++;
        Input.held = keys;
        Each(b => !b.awoken && (b.awoken = true), "Awake");
        Each(b => b.enabled && !b.started && (b.started = true), "Start");
        Each(b => b.enabled && b.started, "FixedUpdate");
        Physics();
        Each(b => b.enabled && b.started, "Update");
        foreach (var timer in timers.Where(t => t.frame <= frame).ToList())
        {
            timers.Remove(timer);
            if (timer.owner != null)
            {
                timer.act();
            }
        }
        if (pending >= 0)
        {
            Load(pending);
        }
    }

    static void Load(int index)
    {
        Objects.Where(o => !o.kept).ToList().ForEach(o => Object.Destroy(o));
        active = index;
        pending = -1;
        Scenes[index].build();
    }

    internal static void At(float seconds, Object owner, Action act) => timers.Add((frame + (int)Math.Round(seconds / Time.deltaTime), owner, act));

    internal static IEnumerable<T> Find<T>() => Objects.SelectMany(o => o.components.OfType<T>());

    internal static void Send(MonoBehaviour behaviour, string message, params object[] args) => behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);

    static void Each(Func<MonoBehaviour, bool> when, string message)
    {
        foreach (MonoBehaviour behaviour in Find<MonoBehaviour>().ToList())
        {
            if (behaviour != null && when(behaviour))
            {
                Send(behaviour, message);
            }
        }
    }

    // Each body moves by its velocity, then gets OnCollisionEnter once a collider's box starts to overlap its own.
    static void Physics()
    {
        foreach (Rigidbody body in Find<Rigidbody>().ToList())
        {
            Vector3 v = body.velocity, p = body.transform.position + new Vector3(v.x * Time.deltaTime, v.y * Time.deltaTime, v.z * Time.deltaTime), s = body.transform.localScale;
            body.transform.position = p;
            foreach (Collider other in Find<Collider>().Where(c => c.gameObject != body.gameObject).ToList())
            {
                Vector3 q = other.transform.position, r = other.transform.localScale;
                if (Math.Abs(p.x - q.x) * 2 >= s.x + r.x || Math.Abs(p.y - q.y) * 2 >= s.y + r.y || Math.Abs(p.z - q.z) * 2 >= s.z + r.z)
                {
                    touching.Remove((body, other));
                }
                else if (touching.Add((body, other)))
                {
                    body.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnCollisionEnter", new Collision { collider = other }));
                }
            }
        }
    }
}
