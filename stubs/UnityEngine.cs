// Stand-in for the Unity engine, which no registry serves: only what GGCustomRenderer, the start and
// the tests call. Nothing is drawn; PlayerLoop.Frame plays one frame of the engine.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// In the stub, Destroy acts at once and only on whole GameObjects, so a component passed to it
    /// is left in place. Unity defers destruction to the end of the frame and does remove a
    /// component passed to it.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject gameObject && GameObject.All.Remove(gameObject))
        {
            foreach (var behaviour in gameObject.Behaviours().Where(behaviour => behaviour.awoken))
            {
                behaviour.Send("OnDestroy");
            }
        }
    }
}

public class Texture : Object { }

public class Texture2D : Texture { }

public class Material
{
    public Texture mainTexture;
}

public class GameObject : Object
{
    internal static readonly List<GameObject> All = new();
    readonly List<Component> components = new();
    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        All.Add(this);
    }

    /// <summary>
    /// In the stub, SetActive only sets the flag, so Awake waits for the next PlayerLoop.Frame.
    /// Unity's SetActive(true) runs Awake immediately on a behaviour not yet awoken, and it also
    /// sends OnEnable and OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    internal IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Transform parent;
}

public class MeshRenderer : Component
{
    public Material material = new();
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;
    internal readonly Dictionary<string, (float due, float rate)> invokes = new();

    public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes[methodName] = (PlayerLoop.time + time, repeatRate);

    public void CancelInvoke(string methodName) => invokes.Remove(methodName);

    // Messages are private methods, called by name as the engine does.
    internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, float> floats = new();

    public static float GetFloat(string key) => floats.GetValueOrDefault(key);

    public static void SetFloat(string key, float value) => floats[key] = value;
}

// Not Unity's: one frame. Awake, then Start, once each to active objects; then the invokes due.
public static class PlayerLoop
{
    internal static float time;

    public static void Frame(float seconds)
    {
        time += seconds;
        var behaviours = GameObject.All.SelectMany(gameObject => gameObject.Behaviours()).ToList();
        foreach (var behaviour in behaviours.Where(behaviour => !behaviour.awoken && behaviour.gameObject.activeSelf))
        {
            behaviour.awoken = true;
            behaviour.Send("Awake");
        }
        foreach (var behaviour in behaviours.Where(behaviour => !behaviour.started && behaviour.awoken && behaviour.gameObject.activeSelf))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        foreach (var behaviour in behaviours)
        {
            foreach (var (method, (due, rate)) in behaviour.invokes.Where(invoke => invoke.Value.due <= time).ToList())
            {
                behaviour.invokes[method] = (due + rate, rate);
                behaviour.Send(method);
            }
        }
    }
}
