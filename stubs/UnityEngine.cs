// Stand-in for the Unity engine (namespace UnityEngine): a plain replacement with only the members
// that the plug-in, the other stand-ins and the example host call, so that the plug-in runs here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool m_destroyed;

    public virtual string name { get; set; } = "";

    /// <summary>
    /// True when the object exists and has not been destroyed.
    /// </summary>
    public static implicit operator bool(Object? obj) => obj is not null && !obj.m_destroyed;

    /// <summary>
    /// Copies the object with its children and the public fields of their components; references to
    /// objects inside the original point at their copies. The whole copy is built, then woken.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        Dictionary<Object, Object> copies = new();
        GameObject copy = Copy(original, copies);
        foreach ((Object source, Object target) in copies)
        {
            if (source is not Component) continue;
            foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                field.SetValue(target, Remap(field.GetValue(source), copies));
            }
        }
        foreach (GameObject gameObject in copies.Values.OfType<GameObject>().ToArray()) gameObject.SetActive(true);
        return copy;
    }

    private static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
    {
        GameObject copy = new(source.name);
        copy.SetActive(false);
        copies[source] = copy;
        foreach (Component component in source.m_components)
        {
            copies[component] = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
        }
        foreach (Transform child in source.transform) Copy(child.gameObject, copies).transform.SetParent(copy.transform);
        return copy;
    }

    private static object? Remap(object? value, Dictionary<Object, Object> copies)
    {
        if (value is Object obj && copies.TryGetValue(obj, out Object? copy)) return copy;
        if (value is not Array array) return value;
        Array result = (Array)array.Clone();
        for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), copies), i);
        return result;
    }

    /// <summary>
    /// Destroys the object (a GameObject with all its components and children); behaviours get OnDestroy.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.m_destroyed = true;
        if (obj is GameObject gameObject)
        {
            foreach (Component component in gameObject.GetComponentsInChildren<Component>(true))
            {
                component.gameObject.m_destroyed = true;
                Destroy(component);
            }
        }
        else if (obj is MonoBehaviour) Engine.Call(obj, "OnDestroy");
    }
}

/// <summary>
/// The host's side of the engine: runs the lifecycle methods by reflection, as the engine does.
/// </summary>
public static class Engine
{
    private static readonly List<MonoBehaviour> _awake = new();
    private static readonly HashSet<MonoBehaviour> _started = new();

    internal static object? Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

    internal static void Wake(MonoBehaviour behaviour)
    {
        if (_awake.Contains(behaviour)) return;
        _awake.Add(behaviour);
        Call(behaviour, "Awake");
    }

    /// <summary>
    /// One frame: Start before a behaviour's first Update, Update on every live behaviour, then the
    /// main-thread work that the mod loader queued.
    /// </summary>
    public static void RunFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        foreach (MonoBehaviour behaviour in _awake.ToArray())
        {
            if (!behaviour) continue;
            if (_started.Add(behaviour)) Call(behaviour, "Start");
            Call(behaviour, "Update");
        }
        BepInEx.ThreadingHelper.RunQueued();
    }
}

public class GameObject : Object
{
    internal readonly List<Component> m_components = new();
    private bool m_active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = (Transform)AddComponent(typeof(Transform));
    }

    public Transform transform { get; }

    /// <summary>
    /// Activating wakes the behaviours that were added while the object was inactive.
    /// </summary>
    public void SetActive(bool value)
    {
        m_active = value;
        if (value) foreach (MonoBehaviour behaviour in m_components.OfType<MonoBehaviour>().ToArray()) Engine.Wake(behaviour);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        Component component = (Component)Activator.CreateInstance(type)!;
        component.gameObject = this;
        m_components.Add(component);
        if (m_active && component is MonoBehaviour behaviour) Engine.Wake(behaviour);
        return component;
    }

    public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault()!;

    public T GetComponentInParent<T>()
    {
        for (Transform? current = transform; current != null; current = current.parent)
        {
            if (current.GetComponent<T>() is T found) return found;
        }
        return default!;
    }

    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(true).FirstOrDefault()!;

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
        m_components.OfType<T>().Concat(transform.Cast<Transform>().SelectMany(child => child.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();

    /// <summary>
    /// Calls the named method on every behaviour of this object; the host delivers the physics
    /// callbacks this way.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour behaviour in m_components.OfType<MonoBehaviour>().ToArray()) Engine.Call(behaviour, methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; } = null!;
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
}

public class MonoBehaviour : Component
{
}

/// <summary>
/// Position only; the world position is the sum of the local positions up the parents.
/// </summary>
public class Transform : Component, IEnumerable
{
    private readonly List<Transform> m_children = new();
    public Vector3 localPosition;

    public Transform? parent { get; private set; }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    /// <summary>
    /// Keeps the world position.
    /// </summary>
    public void SetParent(Transform? newParent)
    {
        Vector3 world = position;
        parent?.m_children.Remove(this);
        parent = newParent;
        newParent?.m_children.Add(this);
        position = world;
    }

    public IEnumerator GetEnumerator() => m_children.GetEnumerator();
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

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 toTarget = target - current;
        float distance = toTarget.magnitude;
        return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
    }

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public class Collider : Component
{
}

/// <summary>
/// The other body of a collision.
/// </summary>
public class Collision
{
    public Collision(GameObject other) { gameObject = other; }

    public GameObject gameObject { get; }
    public Transform transform => gameObject.transform;
}

public enum RigidbodyInterpolation
{
    None,
    Interpolate
}

public class Rigidbody : Component
{
    public RigidbodyInterpolation interpolation;
}

public class Renderer : Component
{
    public Material[] sharedMaterials = Array.Empty<Material>();
}

public class Material : Object
{
    public Shader shader = null!;
}

public class Shader : Object
{
    private static readonly Dictionary<string, Shader> _gameShaders = new();

    /// <summary>
    /// The game's one shader of that name.
    /// </summary>
    public static Shader Find(string name) =>
        _gameShaders.TryGetValue(name, out Shader? shader) ? shader : _gameShaders[name] = new Shader { name = name };
}

/// <summary>
/// The stand-in's own plain-text format: one object a line, indented one space a level below its
/// parent; after the name, an optional local position "x,y,z" and the components by type name
/// ("Renderer:shader" gives a renderer one material using that shader). Lines with # are comments.
/// Loaded prefabs are assets: inactive, so they are never woken; their copies are.
/// </summary>
public class AssetBundle : Object
{
    private readonly Dictionary<string, GameObject> m_assets = new();

    public static AssetBundle LoadFromStream(Stream stream)
    {
        AssetBundle bundle = new();
        List<Transform> ancestors = new();
        using StreamReader reader = new(stream);
        for (string? line = reader.ReadLine(); line != null; line = reader.ReadLine())
        {
            string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length == 0 || tokens[0].StartsWith('#')) continue;
            int depth = line.Length - line.TrimStart().Length;
            GameObject gameObject = new(tokens[0]);
            gameObject.SetActive(false);
            if (depth == 0) bundle.m_assets[gameObject.name] = gameObject;
            else gameObject.transform.SetParent(ancestors[depth - 1]);
            ancestors.RemoveRange(depth, ancestors.Count - depth);
            ancestors.Add(gameObject.transform);
            foreach (string[] parts in tokens.Skip(1).Select(token => token.Split(':')))
            {
                if (parts[0].Contains(','))
                {
                    float[] v = parts[0].Split(',').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                    gameObject.transform.localPosition = new Vector3(v[0], v[1], v[2]);
                    continue;
                }
                Component component = gameObject.AddComponent(Type.GetType("UnityEngine." + parts[0]) ?? Type.GetType(parts[0], true)!);
                if (component is Renderer renderer) renderer.sharedMaterials = new[] { new Material { shader = new Shader { name = parts[1] } } };
            }
        }
        return bundle;
    }

    public T LoadAsset<T>(string name) where T : Object => (m_assets.GetValueOrDefault(name) as T)!;
}
