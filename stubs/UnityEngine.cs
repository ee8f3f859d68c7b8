// Stand-in for the Unity engine, the host of the scripts in src/: not Unity, only the members that src/ calls,
// plus the host's part (Engine: the scene, emptying it and the frame step). No renderer, no physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Imitates the Unity members the scripts use, plus the host loop: Engine.Step starts scripts not
/// yet started, sends Update to objects still in the scene, then runs repeating invokes that are
/// due.
/// </summary>
public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion { public static Quaternion identity; }
public struct Ray { public Vector3 origin; }
public struct RaycastHit { public Vector3 point; }
public struct ContactPoint { public Vector3 point; public Collider thisCollider, otherCollider; }
public class Collision { public ContactPoint[] contacts; }
public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public static class Time { public static float deltaTime, time; }

// The devices are not rebuilt: Input answers from the state that the host sets, and the camera's ray
// hits at the screen point's own x and y (one world unit per screen unit).
public static class Input
{
    public static float horizontal;
    public static bool mouseButton0;
    public static Vector3 mousePosition;
    public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0f;
    public static bool GetMouseButton(int button) => button == 0 && mouseButton0;
}

public class Camera
{
    public static Camera main = new Camera();
    public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
}

public static class Physics
{
    /// <summary>
    /// Always reports a hit at the ray's origin, unlike Unity, which returns false when the ray
    /// meets no collider.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = new RaycastHit { point = ray.origin };
        return true;
    }
}

public static class Application
{
    public static string loadedLevelName;

    public static void LoadLevel(string name)
    {
        loadedLevelName = name;
        Engine.scene.RemoveAll(o => !o.keep);
        foreach (GameObject o in Engine.scene.ToArray())
            o.SendMessage("OnLevelWasLoaded");
    }
}

public class Object
{
    public string name;

    /// <summary>
    /// Removes the object from the scene at once, whereas Unity destroys it only after the current
    /// Update loop.
    /// </summary>
    public static void Destroy(Object obj) => Engine.scene.Remove((GameObject) obj);

    public static void DontDestroyOnLoad(Object target) => ((GameObject) target).keep = true;

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name + "(Clone)");
        foreach (Component c in ((GameObject) original).components.Where(c => !(c is Transform)))
            copy.Add((Component) c.MemberwiseClone());
        copy.transform.position = position;
        copy.SendMessage("Awake");
        return copy;
    }
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    internal bool keep;

    public GameObject(string name)
    {
        this.name = name;
        Add(new Transform());
        Engine.scene.Add(this);
    }

    public static GameObject Find(string name) => Engine.scene.Find(o => o.name == name);
    public T AddComponent<T>() where T : Component, new() => (T) Add(new T());
    public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public Transform transform => GetComponent<Transform>();
    public Rigidbody rigidbody => GetComponent<Rigidbody>();

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component c in components.ToArray())
            Engine.Send(c, methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Component GetComponent(string type) => gameObject.GetComponent(type);
    public Transform transform => gameObject.transform;
    public Rigidbody rigidbody => gameObject.rigidbody;
    public Collider collider => gameObject.GetComponent<Collider>();
    public Renderer renderer => gameObject.GetComponent<Renderer>();
}

public class Transform : Component
{
    public Vector3 position;
    public void Translate(float x, float y, float z) => position = position + new Vector3(x, y, z);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
    public Vector3 position { get => transform.position; set => transform.position = value; }

    // No physics engine: a unit mass takes the whole force in one step.
    public void AddForce(float x, float y, float z)
    {
        if (!isKinematic)
            velocity = velocity + new Vector3(x, y, z);
    }
}

public class Collider : Component { }
public class GUIText : Component { public string text; }
public class Renderer : Component { public Material material = new Material(); }
public class Material { public Texture2D mainTexture; }
public class Texture2D : Object { } // a blank placeholder

public class MonoBehaviour : Component
{
    internal bool started;

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));
}

// The host's part, beside Unity's own members: the scene, emptying it, and one frame step.
public static class Engine
{
    public static List<GameObject> scene = new List<GameObject>();
    internal static List<(MonoBehaviour script, string method, float due, float rate)> invokes =
        new List<(MonoBehaviour, string, float, float)>();

    public static void Clear()
    {
        scene.Clear();
        invokes.Clear();
        Time.time = 0f;
        Input.horizontal = 0f;
        Input.mouseButton0 = false;
    }

    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        for (int i = 0; i < scene.Count; i++)
            foreach (MonoBehaviour s in scene[i].components.OfType<MonoBehaviour>().Where(s => !s.started))
            {
                s.started = true;
                Send(s, "Start", null);
            }
        foreach (GameObject o in scene.ToArray())
            if (scene.Contains(o))
                o.SendMessage("Update");
        for (int i = 0; i < invokes.Count; i++)
            while (scene.Contains(invokes[i].script.gameObject) && invokes[i].due <= Time.time)
            {
                var r = invokes[i];
                invokes[i] = (r.script, r.method, r.due + r.rate, r.rate);
                Send(r.script, r.method, null);
            }
    }

    /// <summary>
    /// GetMethod finds only public methods and a missing method is skipped silently, whereas
    /// Unity's SendMessage also reaches private methods and by default logs an error when no
    /// component receives the message.
    /// </summary>
    internal static void Send(Component c, string methodName, object value) =>
        c.GetType().GetMethod(methodName)?.Invoke(c, value == null ? null : new[] { value });
}
