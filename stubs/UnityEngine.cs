// Stand-in for the Unity engine: the members that src/ and the host call, with the frame loop, scene
// loading, touch input, box collisions and saved prefs. It draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

    // Prefabs are kept inactive, out of play; their copies come out active.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original's name, unlike Unity, which adds "(Clone)" to it.
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.components.AddRange(original.components.Skip(1).Select(component => component.CopyTo(copy)));
        return copy;
    }

    public static T[] FindObjectsOfType<T>() => Engine.Live<T>().ToArray();
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal int stage;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        copy.stage = 0;
        return copy;
    }

    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class MonoBehaviour : Component
{
    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add((this, methodName, Time.clock + time, repeatRate));
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;

    // Along the object's own axes.
    public void Translate(Vector3 v)
    {
        float cos = MathF.Cos(rotation.angle), sin = MathF.Sin(rotation.angle);
        position += new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
    }
}

public struct Quaternion
{
    internal float angle;
    /// <summary>
    /// Only the z angle is kept here, unlike Unity, whose rotation holds all three axes.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = z * MathF.PI / 180 };
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static Vector2 zero => new Vector2(0, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public static class Time
{
    internal static double clock;
    public static float deltaTime, timeScale = 1;
}

public static class Input
{
    public static List<Touch> touches = new();
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int index) => touches[index];
    /// <summary>
    /// Always 0 in this stub, unlike Unity, which reads the named axis from its input settings.
    /// </summary>
    public static float GetAxis(string axisName) => 0;
}

public struct Touch
{
    public Vector2 position;
    public TouchPhase phase;
}

public enum TouchPhase { Began, Stationary }

public static class Screen
{
    public static int width;
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static readonly System.Random random = new();
    public static float Range(float min, float max) => min + (max - min) * (float)(random.Next(int.MaxValue) / (int.MaxValue - 1.0));
    public static int Range(int min, int max) => random.Next(min, max);
}

// The player log: two scripts log every frame.
public static class Debug
{
    static readonly StreamWriter log = new("Player.log", true) { AutoFlush = true };
    public static void Log(object message) => log.WriteLine(message);
}

// Kept in PlayerPrefs.txt in the working folder, a key=value line each.
public static class PlayerPrefs
{
    const string path = "PlayerPrefs.txt";
    static readonly Dictionary<string, string> prefs = File.Exists(path)
        ? File.ReadLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1])
        : new();

    public static int GetInt(string key) => prefs.TryGetValue(key, out var value) ? int.Parse(value) : 0;
    public static float GetFloat(string key, float defaultValue) =>
        prefs.TryGetValue(key, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
    public static void SetInt(string key, int value) => Set(key, value.ToString());
    public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

    public static void DeleteAll()
    {
        prefs.Clear();
        Save();
    }

    static void Set(string key, string value)
    {
        prefs[key] = value;
        Save();
    }

    static void Save() => File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
}

public class AudioSource : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public static class AudioListener
{
    public static float volume = 1;
}

public class Camera : Component
{
    /// <summary>
    /// Starts at 0 here, unlike Unity, where it follows the screen's width over height until set.
    /// </summary>
    public float aspect;
    public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();
}

public class Renderer : Component
{
    public Material material = new();
}

public class Material
{
    public Vector2 mainTextureOffset;
}

public class Rigidbody2D : Component
{
    /// <summary>
    /// No gravity, mass or drag act on the body here, unlike Unity, where a dynamic body falls
    /// under gravity by default.
    /// </summary>
    public Vector2 velocity;
}

public class BoxCollider2D : Component
{
    public Vector2 size = new(1, 1);
}

public class Collision2D
{
    public GameObject gameObject;
}

// The engine around the scripts: the host's scene table and the frame step.
public static class Engine
{
    public static readonly Dictionary<string, Action> scenes = new();
    public static string scene;
    internal static string pending;
    internal static readonly List<GameObject> objects = new();
    internal static readonly HashSet<GameObject> destroyed = new();
    internal static readonly List<(MonoBehaviour behaviour, string method, double due, float rate)> invokes = new();

    internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>();

    public static void Step(float frameTime)
    {
        if (pending != null)
        {
            objects.Clear();
            invokes.Clear();
            scene = pending;
            pending = null;
            scenes[scene]();
        }
        Time.deltaTime = frameTime * Time.timeScale;
        Time.clock += Time.deltaTime;
        // Awake runs at the next step for every new or instantiated behaviour, unlike Unity, which
        // calls it during AddComponent or Instantiate on an active object.
        Send("Awake", 0);
        Send("Start", 1);
        if (Time.deltaTime > 0)
        {
            Send("FixedUpdate", 2);
            foreach (var body in Live<Rigidbody2D>())
            {
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
            }
            var boxes = Live<BoxCollider2D>().ToList();
            // OnCollisionEnter2D is sent on every frame two boxes overlap, with no Rigidbody2D
            // needed, unlike Unity, which sends it once when a contact begins and only where a
            // body takes part.
            foreach (var (a, b) in boxes.SelectMany(a => boxes.Where(b => b != a && Overlap(a, b)).Select(b => (a, b))))
            {
                a.gameObject.components.ForEach(c => c.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject }));
            }
        }
        Send("Update", 2);
        for (int i = 0; i < invokes.Count; i++)
        {
            var (behaviour, method, due, rate) = invokes[i];
            if (Time.clock >= due)
            {
                invokes[i] = (behaviour, method, due + rate, rate);
                behaviour.Send(method);
            }
        }
        objects.RemoveAll(destroyed.Contains);
        invokes.RemoveAll(invoke => destroyed.Contains(invoke.behaviour.gameObject));
        destroyed.Clear();
    }

    // To the behaviours at that stage: 0 new, 1 awoken, 2 started.
    static void Send(string message, int stage)
    {
        foreach (var behaviour in Live<MonoBehaviour>().Where(b => b.stage == stage).ToList())
        {
            behaviour.stage = Math.Min(stage + 1, 2);
            behaviour.Send(message);
        }
    }

    static bool Overlap(BoxCollider2D a, BoxCollider2D b) =>
        Math.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x + b.size.x
        && Math.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y + b.size.y;
}
