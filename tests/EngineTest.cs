/*
 * Base for the engine tests. The constructor clears the static engine before each test, since
 * xUnit builds a fresh instance for each one. The helpers build objects the way the example
 * program does.
 */
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts every test from an empty engine, and builds objects as a scene would.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest() => Engine.Reset();

    /// <summary>
    /// Rounds to whole 0.02 s frames: 0.8 s runs 40 frames, and 0.01 s runs none, because
    /// Math.Round takes 0.5 to the even number 0.
    /// </summary>
    protected static void Seconds(float seconds) => Engine.Run((int)System.Math.Round(seconds / Time.deltaTime));

    protected static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    protected static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        GameObject child = Make(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    protected static void Circle(GameObject g, float radius, bool isTrigger = true)
    {
        CircleCollider2D c = g.AddComponent<CircleCollider2D>();
        (c.radius, c.isTrigger) = (radius, isTrigger);
    }

    /// <summary>
    /// Matches the example's player except for the corridor controller: a non-trigger 0.3 circle,
    /// drag 10 and speed 1500.
    /// </summary>
    protected static PlayerController Player(float x = 0)
    {
        GameObject g = Make("Player", x, 0, "Player");
        g.AddComponent<Rigidbody2D>().drag = 10;
        Circle(g, 0.3f, false);
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        g.AddComponent<PlayerMovement>().speed = 1500;
        PlayerController pc = g.AddComponent<PlayerController>();
        (pc.fly, pc.plank, pc.stick, pc.cheese) = (new Sprite(), new Sprite(), new Sprite(), new Sprite());
        (pc.success, pc.collect) = (new AudioClip { length = 1 }, new AudioClip { length = 0.5f });
        return pc;
    }
}
