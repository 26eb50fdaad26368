// Plain stand-in for the Unity engine: only what the scripts and the host call. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class MissingReferenceException : Exception { }

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public record struct Quaternion(Vector3 forward)
{
    public static Quaternion identity => new(new Vector3(0, 0, 1));
    public static Quaternion LookRotation(Vector3 forward) => forward.magnitude > 0 ? new(forward.normalized) : identity;
}

public record struct Ray(Vector3 origin, Vector3 direction);

public record struct RaycastHit(Vector3 point, Transform transform);

public record WaitForSeconds(float seconds);

public static class Time
{
    public static float deltaTime = 0.02f, time;
}

public static class Random
{
    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

public static class Input
{
    public static float horizontal, vertical;
    public static bool button, wasButton;
    public static Vector3 mousePosition;
    public static float GetAxis(string axis) => axis == "Horizontal" ? horizontal : vertical;
    public static bool GetMouseButton(int b) => button;
    public static bool GetMouseButtonDown(int b) => button && !wasButton;
    public static bool GetMouseButtonUp(int b) => !button && wasButton;
}

public static class LayerMask
{
    public static int NameToLayer(string name) => Array.IndexOf(new[] { "Default", "Road" }, name);
    public static int GetMask(string name) => 1 << NameToLayer(name);
}

public class Object
{
    public static T FindObjectOfType<T>() => Scene.Each<T>().FirstOrDefault();

    /// <summary>
    /// Components are shallow copies, so a field that held the template's own Transform or
    /// component still points to the template, and layer and active state are not copied. Unity
    /// redirects such references to the copy and keeps layer and active state.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var o = new GameObject { tag = original.tag, components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList() };
        o.components.ForEach(c => c.gameObject = o);
        o.transform.position = position;
        o.transform.rotation = rotation;
        Scene.objects.Add(o);
        return o;
    }

    public static void Destroy(Object obj, float t = 0) => Scene.routines.Add((Time.time + t, Scene.Remove(obj)));
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    internal List<Component> components = new();
    public GameObject() => AddComponent(typeof(Transform));
    public Transform transform => GetComponent<Transform>();
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void AddComponent(Type type)
    {
        var c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    /// <summary>
    /// Looks only at this object, since there is no hierarchy here; Unity also searches children.
    /// </summary>
    public T GetComponentInChildren<T>() => GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().ToArray();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// The coroutine first runs at a later Step, and each yield must be a WaitForSeconds. Unity
    /// runs it at once up to its first yield and also accepts null.
    /// </summary>
    public void StartCoroutine(string method) => Scene.routines.Add((Time.time, (IEnumerator)Call(method)));

    internal object Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Collider : Component
{
    public Vector3 size = new(1, 2, 1);

    /// <summary>
    /// Every collider is an axis-aligned box of its size around its position, whatever its kind or
    /// rotation; Unity uses the real shape.
    /// </summary>
    internal bool Holds(Vector3 p, Vector3 margin) => Enumerable.Range(0, 3).All(i => Math.Abs(p[i] - transform.position[i]) * 2 < size[i] + margin[i]);
}

public class CapsuleCollider : Collider { }

public class SphereCollider : Collider { }

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) =>
        Raycast(new Ray(origin, direction), out hit, maxDistance, ~0);

    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
    {
        hit = default;
        var (o, d) = (ray.origin, ray.direction.normalized);
        foreach (var c in Scene.Each<Collider>().Where(c => (layerMask >> c.gameObject.layer & 1) == 1 && !c.Holds(o, default)))
        {
            var (p, s) = (c.transform.position, c.size);
            float near = 0, far = maxDistance;
            for (var i = 0; i < 3; i++)
            {
                float a = (p[i] - s[i] / 2 - o[i]) / d[i], b = (p[i] + s[i] / 2 - o[i]) / d[i];
                (near, far) = (Math.Max(near, Math.Min(a, b)), Math.Min(far, Math.Max(a, b)));
            }
            if (near <= far)
                (maxDistance, hit) = (near, new RaycastHit(o + d * near, c.transform));
        }
        return hit.transform != null;
    }
}

public class Camera : Component
{
    public static Camera main => FindObjectOfType<Camera>();
    /// <summary>
    /// Screen x and y become world x and z offsets from the camera, with a straight-down ray; Unity
    /// projects pixel coordinates through the camera.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 p) => new(transform.position + new Vector3(p.x, 0, p.y), new Vector3(0, -1, 0));
}

public class SpriteRenderer : Component
{
    public bool enabled = true;
}

public class LineRenderer : Component
{
    public Vector3[] positions;
    public void SetPositions(Vector3[] p) => positions = p;
}

public class Animator : Component
{
    public bool applyRootMotion;
    public Dictionary<string, float> floats = new();
    public HashSet<string> triggers = new();
    public void SetFloat(string name, float value) => floats[name] = value;
    public void SetTrigger(string name) => triggers.Add(name);
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public float volume = 1, pitch = 1;
    public void PlayOneShot(AudioClip clip) { }
}

public class ParticleSystem : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public static class Scene
{
    public static List<GameObject> objects = new();
    internal static List<(float at, IEnumerator routine)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();
    static HashSet<MonoBehaviour> started = new();

    public static void Clear() => (objects, routines, touching, started, Time.time, Input.wasButton) = (new(), new(), new(), new(), 0, false);

    internal static IEnumerator Remove(Object obj)
    {
        if (obj is Component c) c.gameObject.components.Remove(c);
        objects.Remove(obj as GameObject);
        yield break;
    }

    internal static List<T> Each<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    static void Send(string message) => Each<MonoBehaviour>().ForEach(m => m.Call(message));

    public static void Step()
    {
        Time.time += Time.deltaTime;
        Each<MonoBehaviour>().Where(started.Add).ToList().ForEach(m => m.Call("Start"));
        Send("FixedUpdate");
        foreach (var a in Each<AI.NavMeshAgent>().Where(a => a.updatePosition))
            a.transform.position += a.velocity * Time.deltaTime;
        var now = new HashSet<(Collider, Collider)>();
        var cs = Each<Collider>();
        foreach (var a in cs)
            foreach (var b in cs.Where(b => b.gameObject != a.gameObject && a.Holds(b.transform.position, b.size) && now.Add((a, b)) && !touching.Contains((a, b))))
                a.GetComponentsInChildren<MonoBehaviour>().ToList().ForEach(m => m.Call("OnTriggerEnter", b));
        touching = now;
        Send("Update");
        foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
            if (routines.Remove(r) && r.routine.MoveNext())
                routines.Add((Time.time + ((WaitForSeconds)r.routine.Current).seconds, r.routine));
        Send("LateUpdate");
        Input.wasButton = Input.button;
    }
}
