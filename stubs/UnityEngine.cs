// Stand-in for the Unity engine: the members that UIManager1 calls, and RunFrame, the frame step.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    public readonly string name;
    public readonly Transform transform;
    readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public bool activeSelf { get; private set; } = true;

    /// <summary>
    /// Only flips the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component
{
    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class AudioClip
{
}

public class AudioSource : Behaviour
{
    public void Play() => Console.WriteLine(gameObject.name + " plays its sound");

    public void PlayOneShot(AudioClip clip) => Console.WriteLine(gameObject.name + " plays a clip");
}

public class HideInInspector : Attribute
{
}

public static class PlayerPrefs
{
    static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
    static readonly Dictionary<string, int> values = File.Exists(path)
        ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
        : new();

    public static int GetInt(string key) => values.GetValueOrDefault(key);

    public static void SetInt(string key, int value) => values[key] = value;

    public static void Save() => File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
}

public static class Time
{
    public static float timeScale = 1;
    internal static float time;
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public enum RuntimePlatform
{
    LinuxPlayer,
    IPhonePlayer,
    Android
}

public static class Application
{
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
}

public class AsyncOperation
{
    public float progress { get; internal set; }
    internal string sceneName;
}

public class MonoBehaviour : Behaviour
{
    readonly List<(float time, string methodName)> invokes = new();
    readonly List<IEnumerator> coroutines = new();
    bool started;

    public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, methodName));

    /// <summary>
    /// Nothing runs until the next RunFrame; Unity runs the coroutine at once up to its first
    /// yield.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => coroutines.Add(routine);

    /// <summary>
    /// Stands in for Unity's player loop. It calls Start once, then advances scaled time and scene
    /// loading, calls Update, then due Invoke calls, then steps each coroutine that is not waiting
    /// on an unfinished AsyncOperation.
    /// </summary>
    public void RunFrame(float deltaTime)
    {
        if (!started)
        {
            started = true;
            Call("Start");
        }
        Time.time += deltaTime * Time.timeScale;
        SceneManagement.SceneManager.Advance();
        Call("Update");
        foreach (var due in invokes.Where(pending => pending.time <= Time.time).ToList())
        {
            invokes.Remove(due);
            Call(due.methodName);
        }
        coroutines.RemoveAll(routine => routine.Current is not AsyncOperation { progress: < 1 } && !routine.MoveNext());
    }

    void Call(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}
