// Tests of the scripts, through the example's level and the stand-in's frames.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Level;

public class ScriptTests
{
    /// <summary>
    /// Console output is redirected here so that Plays can count the sound lines.
    /// </summary>
    readonly StringWriter output = new();

    /// <summary>
    /// xUnit makes a new instance for each test and the engine is static, so each test resets the
    /// engine and rebuilds Level 1.
    /// </summary>
    public ScriptTests()
    {
        Console.SetOut(output);
        Engine.Reset();
        Program.Start();
    }

    /// <summary>
    /// Words are held for all the frames, but presses register only on the first frame.
    /// </summary>
    static void Run(int frames, params string[] words)
    {
        Input.Hold(words);
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    static Vector3 At(GameObject o) => o.transform.position;
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    /// <summary>
    /// Splitting on "plays Jump" yields one more piece than there are matches: two plays give three
    /// pieces, so the count is 2.
    /// </summary>
    int Plays(string clip) => output.ToString().Split("plays " + clip).Length - 1;

    /// <summary>
    /// This moves o onto at and runs one frame, so Physics sees the new overlap and sends its enter
    /// message.
    /// </summary>
    static void Put(GameObject o, GameObject at)
    {
        o.transform.position = At(at);
        Run(1);
    }

    [Fact]
    public void PlayerOneRunsFlipsAndJumpsOnceUntilItLands()
    {
        Run(20, "left", "jump");
        Assert.Equal(-1.9f, At(Player1).x, 0.01f);
        Assert.True(Player1.GetComponent<SpriteRenderer>().flipX);
        float high = At(Player1).y;
        // A press in the air plays no second jump sound, while the height keeps growing from the
        // first jump.
        Run(1, "jump");
        Run(10);
        Assert.True(high > 2 && At(Player1).y > high);
        Assert.Equal(1, Plays("Jump"));
        // 300 frames are 6 seconds, enough to land back at y 0.5, the resting height on the
        // ground.
        Run(300);
        Assert.Equal(0.5f, At(Player1).y, 0.01f);
        Run(1, "jump");
        Assert.Equal(2, Plays("Jump"));
    }

    [Fact]
    public void PlayerOneDashesOnceInTheAirAtDoubleSpeedWithoutGravity()
    {
        // After 30 frames of the jump the player is airborne when it dashes.
        Run(30, "jump");
        Run(1, "fire3");
        float y = At(Player1).y;
        Run(10);
        Assert.Equal(y, At(Player1).y, 0.01f);
        Assert.Equal(10, Player1.GetComponent<Rigidbody2D>().velocity.x);
        Run(20);
        Run(1, "fire3");
        // The 0.5 s dash, which lasts 25 frames, has ended by now. A second fire3 before landing
        // gives no dash, so the x velocity stays 0.
        Assert.Equal(0, Player1.GetComponent<Rigidbody2D>().velocity.x);
        Run(300);
        // After landing, dashing works again.
        Run(1, "fire3");
        Assert.Equal(2, Plays("Dash"));
    }

    [Fact]
    public void PlayerOneDiesOnAnEnemyAndFiresTheWayItFaces()
    {
        var first = Player1;
        // Running right reaches Enemy1 at x 7. Dying reloads the scene, so Player1 now names a new
        // object.
        Run(80, "right");
        Assert.Equal(1, Plays("Die"));
        Assert.NotSame(first, Player1);
        Assert.Equal("Level 1", Engine.scene);
        Run(1, "left", "fire1");
        Run(5);
        Assert.True(At(Find("P1Bullet")).x < At(Player1).x - 0.5f);
        Assert.Equal(1, Plays("EnemyHit"));
    }

    [Fact]
    public void PlayerTwoRunsWithAMirroredFlipJumpsDashesAndFires()
    {
        Run(20, "right", "jump");
        // Player 2's flip is the mirror of player 1's: it is true while moving right.
        Assert.True(At(Player2).x > 101 && At(Player2).y > 2 && Player2.GetComponent<SpriteRenderer>().flipX);
        Run(1, "fire3", "fire1");
        Run(5);
        Assert.Equal(-10, Player2.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(At(Find("P2Bullet")).x > At(Player2).x);
    }

    [Fact]
    public void EnemiesLoseAPointABulletAndLeaveADeathSpriteAtNone()
    {
        // These are taken before the shots, since First throws once they have left the scene.
        GameObject[] gone = [Enemy1, Enemy2, Find("Greybox"), Find("GreyBox")];
        // Each player's fire1 sends a bullet at the enemy ahead of it, taking each enemy from 2
        // points to 1.
        Run(1, "fire1");
        Run(40);
        Assert.Equal((1, 1), (Enemy1.GetComponent<HP>().HealthPoints, Enemy2.GetComponent<HP2>().HealthPoints));
        Run(1, "fire1");
        Run(40);
        // Destroyed objects convert to false.
        Assert.All(gone, o => Assert.False(o));
        Assert.Equal(2, Engine.objects.Count(o => o.name == "EnemyDeathSprite"));
    }

    [Fact]
    public void WrongTagsAreIgnoredByEnemiesThePlatformAndADoor()
    {
        // Player 2's tag, 2ndPlayer, harms neither enemy and sets off neither the platform nor the
        // NewLevel door.
        Put(Player2, Enemy1);
        Put(Player2, Enemy2);
        Assert.Equal((2, 2), (Enemy1.GetComponent<HP>().HealthPoints, Enemy2.GetComponent<HP2>().HealthPoints));
        Put(Player2, Platform);
        Run(60);
        Assert.Equal(-0.5f, At(Platform).y);
        Put(Player2, Find("NewLevel"));
        Put(Enemy1, Find("NewLevel3"));
        Assert.Equal("Level 1", Engine.scene);
    }

    [Fact]
    public void EnemyTwoWalksToItsDistanceAndBack()
    {
        float start = At(Enemy2).x, far = start;
        // far records x before each of the 150 frames.
        for (int i = 0; i < 150; i++, Run(1)) far = Math.Max(far, At(Enemy2).x);
        // The walk goes 3 units out, and the extra 0.1 allows for overshoot within one frame.
        Assert.InRange(far, start + 3, start + 3.1f);
        Assert.True(At(Enemy2).x < start + 1);
    }

    [Fact]
    public void PlatformFallsAfterItsDelayOncePlayerOneLands()
    {
        // 20 frames are 0.4 s, under the 0.5 s Delay. The 60 frames in all are 1.2 s, past it.
        Put(Player1, Platform);
        Run(20);
        Assert.Equal(-0.5f, At(Platform).y);
        Run(40);
        Assert.True(At(Platform).y < -0.6f);
    }

    [Fact]
    public void CameraFollowsPlayerOneKeepingItsDepth()
    {
        Run(10, "left", "jump");
        // The camera matches player 1 in x and y but keeps its z of -10.
        Assert.Equal(new Vector3(At(Player1).x, At(Player1).y, -10), At(Camera));
    }

    [Fact]
    public void MusicLastsThroughASceneLoadAndEscapeQuits()
    {
        var music = Find("Music");
        // Music is the same object after the load, and only one Music object exists.
        Put(Player1, Find("NewLevel"));
        Assert.Equal("Level 2", Engine.scene);
        Assert.Same(music, Engine.objects.Single(o => o.name == "Music"));
        // A held escape ends the game by setting Engine.quit.
        Run(1, "escape");
        Assert.True(Engine.quit);
    }

    [Theory]
    [InlineData("NewLevel2", "Level 5")]
    [InlineData("NewLevel3", "Level 6")]
    [InlineData("LevelPlus", "LEVEL AFTER 2")]
    [InlineData("BetaLevel", "LEVEL AFTER 2")]
    [InlineData("SevenLevel", "BETA")]
    [InlineData("Endgame", "END")]
    public void DoorsLoadTheirScene(string door, string scene)
    {
        // NewLevel2 and NewLevel3 answer player 2, and the other doors answer player 1.
        Put(door.StartsWith("NewLevel") ? Player2 : Player1, Find(door));
        Assert.Equal(scene, Engine.scene);
    }
}
