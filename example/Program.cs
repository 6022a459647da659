// The example: the host's part for the scripts. It builds one level, reads lines "N word..." from standard input,
// runs N frames holding those words and prints one line of what happened.
using System;
using System.Linq;
using UnityEngine;

// The same level for every scene name.
public static class Level
{
    /// <summary>
    /// Layer of the ground and the platform. Players get 1 &lt;&lt; 8 = 256 as their ground mask,
    /// which Physics2D.OverlapCircle tests against each collider's layer bit.
    /// </summary>
    const int Ground = 8;
    public static GameObject Player1, Player2, Enemy1, Enemy2, Platform, Camera;

    /// <summary>
    /// Engine.build calls this on every scene load and passes the scene name, which this method
    /// does not read. Each call makes a fresh set of objects and reassigns the static fields, so
    /// they point at the current scene's objects.
    /// </summary>
    public static void Build(string scene)
    {
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Sound>();
        Box("Ground", -6, -0.5f, 28, 1).layer = Ground;
        Box("Ground 2", 105, -0.5f, 30, 1).layer = Ground;

        // AddComponent sends Awake at once, before the fields below are set. Scripts therefore see
        // these values only from Start, which the next Frame sends.
        var p1 = (Player1 = Player("Player", 0)).AddComponent<PlayerControl>();
        (p1.whatIsGround, p1.footPos, p1.dashtime, p1.bullet) = (1 << Ground, Player1.transform, 0.5f, Bullet("P1Bullet"));
        p1.DeathSprite = Prefab(new GameObject("DeathSprite"));
        Player1.AddComponent<AudioSource>();
        (p1.Dash, p1.Jump, p1.Shoot, p1.EnemyHit, p1.Die) = (Clip("Dash"), Clip("Jump"), Clip("Shoot"), Clip("EnemyHit"), Clip("Die"));
        var p2 = (Player2 = Player("2ndPlayer", 100)).AddComponent<PlayerControlSecond>();
        (p2.whatIsGround, p2.footPos, p2.dashtime, p2.bullet) = (1 << Ground, Player2.transform, 0.5f, Bullet("P2Bullet"));

        // Enemy1 at x 7 stands on player 1's path to the right, with two points.
        var hp = (Enemy1 = Enemy(7)).AddComponent<HP>();
        (hp.HealthPoints, hp.EnemyDeathSprite, hp.Greybox) = (2, Prefab(new GameObject("EnemyDeathSprite")), new GameObject("Greybox"));
        var hp2 = (Enemy2 = Enemy(103)).AddComponent<HP2>();
        (hp2.HealthPoints, hp2.EnemyDeathSprite, hp2.GreyBox) = (2, Prefab(new GameObject("EnemyDeathSprite")), new GameObject("GreyBox"));
        var walk = Enemy2.AddComponent<WalkBackAndForth>();
        (walk.walkDistance, walk.walkSpeed) = (3, 2);

        (Platform = Box("Platform", 9.5f, -0.5f, 3, 1)).layer = Ground;
        // Being kinematic, the platform gets no gravity from Physics and stays at y -0.5 while its
        // velocity is zero.
        Platform.AddComponent<Rigidbody2D>().isKinematic = true;
        Platform.AddComponent<PlatformFall>().Delay = 0.5f;

        // Each door is a 0.5-wide trigger whose name and tag are its script's type name. Six doors
        // stand 2 units apart to the left of player 1's start, and NewLevel2 stands 15 units right
        // of player 2 at x 100.
        Door<NewLevel>(-3);
        Door<LevelPlus>(-5);
        Door<BetaLevel>(-7);
        Door<SevenLevel>(-9);
        Door<Endgame>(-11);
        Door<NewLevel3>(-13);
        Door<NewLevel2>(115);

        (Camera = new GameObject("Camera")).transform.position = new(0, 0, -10);
        // This is set after Player1 exists, so the camera follows this scene's player.
        Camera.AddComponent<PlayerFollow>().player = Player1.transform;
        new GameObject("Exit").AddComponent<Exit>();
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool trigger = false)
    {
        var o = new GameObject(name) { tag = name };
        o.transform.position = new(x, y, 0);
        var box = o.AddComponent<Collider2D>();
        (box.size, box.isTrigger) = (new(width, height), trigger);
        return o;
    }

    static GameObject Player(string tag, float x)
    {
        // A 1-high box at y 0.5 has its bottom at 0, the top of the ground box (-0.5 + 1/2), so
        // players start resting on the ground.
        var o = Box(tag, x, 0.5f, 1, 1);
        var rb = o.AddComponent<Rigidbody2D>();
        (rb.mass, rb.gravityScale) = (2, 0.5f);
        o.AddComponent<Animator>();
        o.AddComponent<SpriteRenderer>();
        return o;
    }

    static GameObject Enemy(float x)
    {
        // Enemies are triggers, so bodies do not land on them and only OnTriggerEnter2D is sent.
        // Being kinematic keeps them free of gravity.
        var o = Box("Enemy", x, 0.5f, 1, 1, true);
        o.AddComponent<Rigidbody2D>().isKinematic = true;
        return o;
    }

    static GameObject Bullet(string tag)
    {
        var o = Box(tag, 0, 0, 0.2f, 0.2f, true);
        // With no gravity, a bullet keeps whatever velocity it is given.
        o.AddComponent<Rigidbody2D>().gravityScale = 0;
        o.AddComponent<SpriteRenderer>();
        return Prefab(o);
    }

    // A prefab stays out of the scene; Instantiate puts a copy in it.
    static GameObject Prefab(GameObject o)
    {
        // The GameObject constructor added the object to Engine.objects. Removing it keeps the
        // prefab out of frames, physics and collision checks.
        Engine.objects.Remove(o);
        return o;
    }

    static AudioClip Clip(string name) => new() { name = name };
    static void Door<T>(float x) where T : Component, new() => Box(typeof(T).Name, x, 0.5f, 0.5f, 1, true).AddComponent<T>();
    /// <summary>
    /// A destroyed enemy converts to false and reads as gone.
    /// </summary>
    static string Health(GameObject enemy, int points) => enemy ? $"hp {points} at x {enemy.transform.position.x:0.0}" : "gone";

    /// <summary>
    /// HealthPoints is read before Health tests the enemy, so a destroyed enemy's component is
    /// still queried.
    /// </summary>
    public static string Report() => $"{Engine.scene}: player 1 {Player1.transform.position}, player 2 {Player2.transform.position}, " +
        $"enemy 1 {Health(Enemy1, Enemy1.GetComponent<HP>().HealthPoints)}, enemy 2 {Health(Enemy2, Enemy2.GetComponent<HP2>().HealthPoints)}, " +
        $"platform y {Platform.transform.position.y:0.0}, camera {Camera.transform.position}";
}

public static class Program
{
    public static void Start()
    {
        // Load calls build, so build must be set first.
        Engine.build = Level.Build;
        Engine.Load("Level 1");
    }

    public static void Main()
    {
        Start();
        string line;
        // The loop stops at the end of input or once Application.Quit has set Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line whose first word is not a number is skipped with no frames and no report. An
            // empty line gives null, which TryParse rejects.
            if (!int.TryParse(words.FirstOrDefault(), out int frames)) continue;
            // Words stay held for all N frames but count as pressed only on the first, because
            // Frame clears the down set.
            Input.Hold(words.Skip(1).ToArray());
            // Quitting mid-line ends the frames early, but the report still prints.
            for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
            Console.WriteLine(Level.Report());
        }
    }
}
