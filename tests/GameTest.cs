using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sets the engine stand-in and the Steam client back to their start before each test, and
/// builds what most tests stand on.
/// </summary>
public abstract class GameTest
{
    protected const float Step = 1f / 60f;

    protected GameTest()
    {
        Engine.Reset();
        SteamClient.achievements.Clear();
        SteamClient.stats.Clear();
    }

    /// <summary>
    /// The player at height y (0.5 stands) over a wide box of the given layer, with the Steamworks
    /// object.
    /// </summary>
    protected static ManControllerScript PlayerOn(int layer, float y = 0.5f)
    {
        new GameObject("Steamworks").AddComponent<Steamworks>();
        Level.Box("Floor", 0, -0.5f, 40, 1).gameObject.layer = layer;
        return Level.Player(0, y);
    }

    /// <summary>
    /// Presses the button or key for one frame and lets it go on the next.
    /// </summary>
    protected static void Tap(string button)
    {
        Input.SetButton(button, true);
        Engine.Frame(Step);
        Input.SetButton(button, false);
        Engine.Frame(Step);
    }

    /// <summary>
    /// A kinematic body tagged Player, for what only needs the player to enter it.
    /// </summary>
    protected static GameObject Body(float x, float y)
    {
        GameObject body = Level.Box("Player", x, y, 0.8f, 1).gameObject;
        body.tag = "Player";
        body.AddComponent<Rigidbody2D>().isKinematic = true;
        return body;
    }

    protected static BoxCollider2D Trigger(string name, float x, float y)
    {
        BoxCollider2D trigger = Level.Box(name, x, y, 1, 1);
        trigger.isTrigger = true;
        return trigger;
    }
}
