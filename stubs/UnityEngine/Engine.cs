// A plain stand-in for the Unity engine's host part: the scene, the frames that call the scripts' messages,
// a small box physics step and scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public const float step = 0.02f, gravity = -9.81f, hair = 0.01f;
    public static List<GameObject> objects = [];
    public static Action<string> build;
    public static string scene, loading;
    public static float time;
    public static bool quit;
    internal static List<GameObject> kept = [];
    internal static List<(float due, MonoBehaviour who, string method)> invokes = [];
    static HashSet<(Collider2D, Collider2D)> touching = [];

    public static void Reset()
    {
        objects.ForEach(o => o.destroyed = true);
        (objects, kept, invokes, touching) = ([], [], [], []);
        (scene, loading, time, quit) = (null, null, 0, false);
    }

    // Every object that is not kept leaves; the scene takes the name and the host's builder fills it again.
    public static void Load(string sceneName)
    {
        objects.Where(o => !kept.Contains(o)).ToList().ForEach(o => o.destroyed = true);
        objects.RemoveAll(o => o.destroyed);
        (scene, loading) = (sceneName, null);
        Console.WriteLine($"scene {scene}; kept: {string.Join(", ", objects.Select(o => o.name))}");
        build(scene);
    }

    public static void Frame()
    {
        foreach (var b in All<MonoBehaviour>().Where(b => !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        // One FixedUpdate per frame at a fixed 0.02 s; Unity may run none or several per frame, by
        // elapsed time.
        Broadcast("FixedUpdate");
        Physics();
        Broadcast("Update");
        Input.down.Clear();
        time += step;
        foreach (var i in invokes.Where(i => i.due <= time).ToList())
        {
            invokes.Remove(i);
            if (i.who) Send(i.who, i.method);
        }
        Broadcast("LateUpdate");
        if (loading != null) Load(loading);
    }

    static List<T> All<T>(GameObject only = null) => (only == null ? objects : [only]).SelectMany(o => o.components.OfType<T>()).ToList();
    internal static List<Collider2D> Colliders() => All<Collider2D>();

    static void Broadcast(string message, GameObject only = null, params object[] args)
    {
        foreach (var b in All<MonoBehaviour>(only))
            if (b) Send(b, message, args);
    }

    internal static void Send(Component c, string message, params object[] args) =>
        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

    // How far apart a box and a collider are on each axis, below 0 where they overlap.
    internal static (float x, float y) Gap(Vector2 at, Vector2 size, Collider2D c) =>
        (Math.Abs(at.x - c.transform.position.x) - (size.x + c.size.x) / 2, Math.Abs(at.y - c.transform.position.y) - (size.y + c.size.y) / 2);

    static bool Overlap(Collider2D a, Collider2D b, float margin) => Gap(a.transform.position, a.size, b) is var g && g.x < margin && g.y < margin;

    static float Top(Collider2D c) => c.transform.position.y + c.size.y / 2;

    // Forces and gravity change the velocity; bodies move by it.
    static void Physics()
    {
        foreach (var rb in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(rb => rb != null).ToList())
        {
            rb.velocity.x += rb.force.x / rb.mass * step;
            rb.velocity.y += (rb.force.y / rb.mass + (rb.isKinematic ? 0 : gravity * rb.gravityScale)) * step;
            rb.force = new();
            var me = rb.GetComponent<Collider2D>();
            float bottom = me == null ? 0 : Top(me) - me.size.y;
            var p = rb.transform.position;
            rb.transform.position = new(p.x + rb.velocity.x * step, p.y + rb.velocity.y * step, p.z);
            if (me == null || me.isTrigger || rb.isKinematic || rb.velocity.y > 0) continue;
            // A body falling onto a solid collider stops on its top.
            foreach (var c in Colliders().Where(c => c != me && !c.isTrigger && Overlap(me, c, 0) && bottom >= Top(c) - hair))
            {
                rb.transform.position.y = Top(c) + me.size.y / 2;
                rb.velocity.y = 0;
            }
        }
        // Two boxes that begin to touch, one of them with a body, tell both objects' scripts.
        var all = Colliders();
        var now = new HashSet<(Collider2D, Collider2D)>();
        foreach (var (a, b) in all.SelectMany((a, i) => all.Skip(i + 1).Select(b => (a, b))))
        {
            if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null || !Overlap(a, b, hair)) continue;
            now.Add((a, b));
            if (touching.Contains((a, b)) || !a.gameObject || !b.gameObject) continue;
            bool trigger = a.isTrigger || b.isTrigger;
            var message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
            // Only Enter messages are sent; Unity also sends Stay and Exit.
            Broadcast(message, a.gameObject, trigger ? b : new Collision2D { gameObject = b.gameObject });
            Broadcast(message, b.gameObject, trigger ? a : new Collision2D { gameObject = a.gameObject });
        }
        touching = now;
    }
}
