// A plain stand-in for the Unity engine, which is not rebuilt: only what the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => (object)o != null && !o.destroyed && (o is not Component c || c.gameObject);

    /// <summary>
    /// Rotation is ignored here, whereas Unity applies it.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
        copy.transform.position = position;
        foreach (var c in original.components.Where(c => c is not Transform))
            copy.Attach((Component)c.MemberwiseClone());
        return copy;
    }

    /// <summary>
    /// Destroy takes effect at once here, whereas Unity waits until the end of the frame.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        Engine.objects.Remove(obj as GameObject);
    }

    public static void DontDestroyOnLoad(Object target) => Engine.kept.Add((GameObject)target);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    internal Component Attach(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        Engine.Send(c, "Awake");
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void Invoke(string methodName, float time) => Engine.invokes.Add((Engine.time + time, this, methodName));
    public static void print(object message) => Console.WriteLine(message);
}

public class Transform : Component
{
    public Vector3 position;
    /// <summary>
    /// This is fixed at world x here, whereas Unity turns it with the object's rotation.
    /// </summary>
    public Vector3 right => new(1, 0, 0);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1, mass = 1;
    public bool isKinematic;
    internal Vector2 force;
    public void AddForce(Vector2 f) => force = new(force.x + f.x, force.y + f.y);
}

public class Collider2D : Component
{
    public Vector2 size;
    public bool isTrigger;
}

public class Collision2D { public GameObject gameObject; }
public class SpriteRenderer : Component { public bool flipX; }
public class AudioClip : Object { }

public class Animator : Component
{
    /// <summary>
    /// Both methods do nothing here, whereas Unity's set animator parameters.
    /// </summary>
    public void SetFloat(string name, float value) { }
    public void SetBool(string name, bool value) { }
}

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"{gameObject.name} plays {clip.name}");
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
}

public struct Quaternion { public static Quaternion identity => new(); }

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new() { value = value };
}

public class HeaderAttribute(string header) : Attribute { }

public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

public static class Random
{
    static System.Random random = new();
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Application { public static void Quit() => Engine.quit = true; }

// Answers from the words that the host holds this frame; a button is down only on the frame its word arrives.
public static class Input
{
    internal static HashSet<string> held = new(), down = new();

    public static void Hold(params string[] words) => (held, down) = (new(words), new(words));
    /// <summary>
    /// The axis name is ignored and the value jumps straight to -1, 0 or 1, whereas Unity reads the
    /// named axis and smooths keyboard input.
    /// </summary>
    public static float GetAxis(string axisName) => (held.Contains("right") ? 1 : 0) - (held.Contains("left") ? 1 : 0);
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName.ToLower());
    public static bool GetKey(string name) => held.Contains(name);
}

public static class Physics2D
{
    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
        Engine.Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 &&
            Engine.Gap(point, new(), c) is var g && MathF.Pow(Math.Max(g.x, 0), 2) + MathF.Pow(Math.Max(g.y, 0), 2) <= radius * radius);
}
