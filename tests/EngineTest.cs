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

    protected static void Seconds(float seconds) => Engine.Run((int)System.Math.Round(seconds / Time.deltaTime));

    protected static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }
}
