// A plain stand-in for the Unity engine, which can't run here: what the game's scripts call, and
// Engine.Frame, one frame of the player loop. What it does outside the scene goes to Engine.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> Scene = new();
    public static readonly List<string> Log = new();
    // What is due at a game time, unless its object is gone.
    internal static readonly List<(float due, GameObject owner, Action act)> jobs = new();
    static HashSet<(SphereCollider, SphereCollider)> touching = new();

    public static void Record(string line)
    {
        Log.Add(line);
        Console.WriteLine(line);
    }

    // Unity calls messages by name, whatever their access.
    internal static void Call(Component c, string method, params object[] args) =>
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

    internal static List<Component> Live() => Scene.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();

    public static void Reset()
    {
        Scene.ToList().ForEach(o => o.DestroyNow());
        jobs.Clear();
        Log.Clear();
        (Time.time, Time.timeScale) = (0, 1);
    }

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 50); i > 0; i--) Frame();
    }

    public static void Frame()
    {
        Time.time += Time.deltaTime = 0.02f * Time.timeScale;
        foreach (Component c in Live().Where(c => !c.started))
        {
            c.started = true;
            Call(c, "Start");
        }
        // No physics while time stands still.
        if (Time.timeScale > 0)
        {
            var colliders = Live().OfType<SphereCollider>();
            // Any two touching sphere colliders on different objects count here, where Unity would
            // also need a trigger collider and a Rigidbody; each side gets OnTriggerEnter once, on
            // the frame they start touching.
            var overlaps = (from a in colliders from b in colliders where a.gameObject != b.gameObject && a.Reaches(b.transform.position, b.radius) select (a, b)).ToHashSet();
            foreach (var (a, b) in overlaps.Except(touching)) a.gameObject.Message("OnTriggerEnter", b);
            touching = overlaps;
        }
        Live().Where(c => c.started).ToList().ForEach(c => Call(c, "Update"));
        foreach (var job in jobs.Where(j => j.due <= Time.time).ToList())
        {
            jobs.Remove(job);
            // Jobs of an inactive object still run here, where Unity stops an object's coroutines
            // when it is deactivated.
            if (Scene.Contains(job.owner)) job.act();
        }
    }
}

public class Object
{
    public static void Destroy(GameObject obj, float t = 0) => Engine.jobs.Add((Time.time + t, obj, obj.DestroyNow));

    public static GameObject Instantiate(GameObject original)
    {
        // The copy always starts active, where Unity's Instantiate keeps the original's active
        // state.
        var copy = new GameObject(original.name + "(Clone)") { transform = original.transform with { } };
        foreach (Component c in original.components)
        {
            var clone = (Component)c.MemberwiseClone();
            (clone.gameObject, clone.started) = (copy, false);
            copy.components.Add(clone);
        }
        return copy;
    }
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; internal init; } = new();
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.Scene.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(o => o.activeSelf && o.name == name);

    public T AddComponent<T>() where T : Component, new()
    {
        // No Awake is called here, where Unity calls it as a script is added to an active object.
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }

    internal void Message(string method, params object[] args) => components.ToList().ForEach(c => Engine.Call(c, method, args));

    // Unity calls OnDestroy only on scripts that have run.
    internal void DestroyNow()
    {
        if (Engine.Scene.Remove(this)) components.Where(c => c.started).ToList().ForEach(c => Engine.Call(c, "OnDestroy"));
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    internal bool started;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
    public void SendMessage(string method) => gameObject.Message(method);
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        void Invoke(float due) => Engine.jobs.Add((due, gameObject, () =>
        {
            Engine.Call(this, methodName);
            Invoke(due + repeatRate);
        }));
        Invoke(Time.time + time);
    }

    // Runs to the first yield, then on after WaitForSeconds of game time, or for null after Update.
    public void StartCoroutine(IEnumerator routine)
    {
        // A null yield taken in Start or Update resumes in that same frame's job pass, where Unity
        // resumes it after the next frame's Update.
        if (routine.MoveNext()) Engine.jobs.Add((Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), gameObject, () => StartCoroutine(routine)));
    }
}

public record Transform
{
    public Vector3 position, eulerAngles;
    // The game turns only about the up axis.
    public Vector3 forward => new(MathF.Sin(eulerAngles.y * MathF.PI / 180), 0, MathF.Cos(eulerAngles.y * MathF.PI / 180));
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(MathF.Pow(a.x - b.x, 2) + MathF.Pow(a.y - b.y, 2) + MathF.Pow(a.z - b.z, 2));
}

public record struct Color(float r, float g, float b, float a);

public class Material
{
    public Color color;
}

public class Renderer : Component
{
    public Material sharedMaterial = new();
    Material own;
    // Its own copy, made on the first read.
    public Material material => own ??= new() { color = sharedMaterial.color };
}

public record struct LayerMask(int value)
{
    public static implicit operator LayerMask(int value) => new(value);
}

public class Collider : Component { }

public class SphereCollider : Collider
{
    public float radius = 0.5f;
    internal bool Reaches(Vector3 center, float r) => Vector3.Distance(transform.position, center) <= radius + r;
}

public static class Physics
{
    public static Collider[] OverlapSphere(Vector3 position, float radius, LayerMask layerMask) =>
        Engine.Live().OfType<SphereCollider>().Where(c => (layerMask.value & 1 << c.gameObject.layer) != 0 && c.Reaches(position, radius)).ToArray();
}

public class AudioSource : Behaviour
{
    public void Play() => Engine.Record($"{name}: Play");
}

public class Animator : Behaviour
{
    public void SetTrigger(string trigger) => Engine.Record($"{name}: SetTrigger {trigger}");
}

public static class Time
{
    public static float deltaTime, time, timeScale = 1;
}

public static class Random
{
    public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
}

public static class PlayerPrefs
{
    const string path = "playerprefs.json";
    static readonly Dictionary<string, int> prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(path)) : new();
    public static int GetInt(string key) => prefs.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(prefs));
}

public static class QualitySettings
{
    /// <summary>
    /// Records the call only; Unity changes the quality level.
    /// </summary>
    public static void SetQualityLevel(int index) => Engine.Record($"SetQualityLevel {index}");
}

public static class Application
{
    /// <summary>
    /// Records the call only; Unity closes the player, though not in the editor.
    /// </summary>
    public static void Quit() => Engine.Record("Quit");
    public static void OpenURL(string url) => Engine.Record($"OpenURL {url}");
}

public record WaitForSeconds(float seconds);

// The stand-in loads no scene data, so a load is done once it is asked for.
public class AsyncOperation
{
    public bool isDone => true;
}
