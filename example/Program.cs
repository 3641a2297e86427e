// The start: does Unity's part for one level. It builds the level's objects with the project's scripts,
// wires their events as the Inspector would, then reads moves ("H V SECONDS") and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Creates a named, tagged object at (x, y) with z = 0; every helper below builds on it.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static void Circle(GameObject g, float radius, bool isTrigger)
    {
        CircleCollider2D c = g.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = isTrigger;
    }

    /// <summary>
    /// A pickup with a 0.3 trigger circle, named and typed after its item. The player's 0.3 circle
    /// reaches it once their centres are less than 0.6 apart.
    /// </summary>
    static void Item(string type, float x, float y)
    {
        GameObject item = Make(type, x, y);
        item.AddComponent<SpriteRenderer>();
        item.AddComponent<ItemType>().type = type;
        Circle(item, 0.3f, true);
    }

    /// <summary>
    /// Builds a request target with three nested rings of radius 1, 2 and 3 as children. Its
    /// request bubble is a separate object 1.5 above it and is not parented to the target.
    /// </summary>
    static DreamBubbleController DreamBubble(string name, float x, float y, string itemType, int itemsNeeded)
    {
        GameObject target = Make(name, x, y);
        target.AddComponent<SpriteRenderer>();
        // Each ring is made at the target's own position, because a child here keeps its own world
        // position and never follows its parent.
        foreach ((string ring, float radius) in new[] { ("InnerCircle", 1f), ("MiddleCircle", 2f), ("OuterCircle", 3f) })
        {
            GameObject child = Make(ring, x, y);
            child.transform.parent = target.transform;
            Circle(child, radius, false);
        }
        DreamBubbleController d = target.AddComponent<DreamBubbleController>();
        d.bubble = Make(name + " request", x, y + 1.5f);
        d.bubble.AddComponent<Image>();
        d.bubble.AddComponent<BubbleAlpha>();
        d.itemType = itemType;
        d.itemsNeeded = itemsNeeded;
        return d;
    }

    static void Main()
    {
        // Sets the active scene name to "Level" before anything is built, since the read loop
        // below runs only while that name holds. The load also clears any objects that were not
        // kept.
        SceneManager.LoadScene("Level");
        GameObject player = Make("Player", 0, 0, "Player");
        // With drag 10, each 0.02 s physics step divides the velocity by 1 + 10 × 0.02 = 1.2.
        player.AddComponent<Rigidbody2D>().drag = 10;
        Circle(player, 0.3f, false);
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.speed = 1500;
        PlayerController pc = player.AddComponent<PlayerController>();
        (pc.fly, pc.plank, pc.stick, pc.cheese) = (new Sprite(), new Sprite(), new Sprite(), new Sprite());
        (pc.success, pc.collect) = (new AudioClip { length = 1 }, new AudioClip { length = 0.5f });
        player.AddComponent<PlayerControllerCorridor>().nextScene = "Corridor";

        GameObject camera = Make("Main Camera", 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraPlayerFollower>();
        CameraZoom zoom = camera.AddComponent<CameraZoom>();
        TextMeshProUGUI counter = Make("Counter", 0, 0, "Counter").AddComponent<TextMeshProUGUI>();
        counter.text = "0";

        Item("fly", 2, 0);
        foreach (float y in new[] { 1.5f, 2.5f, 3.5f })
        {
            Item("cheese", 4, y);
        }
        DreamBubbleController flyBubble = DreamBubble("Frog", 5, 0, "fly", 1);
        DreamBubbleController cheeseBubble = DreamBubble("Cat", 4, 6, "cheese", 3);

        GameObject music = Make("Music", 0, 0);
        music.AddComponent<AudioSource>().volume = 0;
        music.AddComponent<BackgroundMusicController>().clips = new[] { new AudioClip { length = 30 }, new AudioClip { length = 40 } };

        GameObject fader = Make("Fader", 0, 0);
        Make("Black", 0, 0).transform.parent = fader.transform;
        // FadeOut takes the first SpriteRenderer under the fader, which is Black's, because the
        // fader itself has none.
        fader.transform.Find("Black").gameObject.AddComponent<SpriteRenderer>();
        fader.AddComponent<FadeIn>();
        fader.AddComponent<FadeOut>();
        // The exit is a 0.5 trigger circle tagged Finish at (-3, 6); the player's 0.3 circle meets
        // it when their centres are less than 0.8 apart.
        Circle(Make("Exit", -3, 6, "Finish"), 0.5f, true);

        LuxController lux = Make("Lux", 8, 6).AddComponent<LuxController>();
        lux.finalX = 5;
        lux.duration = 2;
        GameObject says = Make("Lux says", 7, 7);
        says.AddComponent<Image>();
        says.AddComponent<BubbleAlpha>();
        // The speech bubble starts hidden until the dialog's first entry reaches it.
        says.SetActive(false);
        GameObject squeak = Make("Squeak", 7, 6);
        squeak.AddComponent<AudioSource>().clip = new AudioClip { length = 1 };
        DoEvent walk = Make("Lux walks", 7, 6).AddComponent<DoEvent>();
        // Wired as the Inspector would do it, so reaching this dialog entry calls PlayAnimation on
        // Lux.
        walk.eventToDo.AddListener(lux.PlayAnimation);
        Dialog dialog = Make("Dialog", 0, 0).AddComponent<Dialog>();
        // With playOnStart off, the dialog runs only when Play is called, which happens here
        // through onGameWin below.
        dialog.playOnStart = false;
        // Entries run in order, each after the previous one's timeToNext: bubble 2 s, squeak 1 s,
        // walk 1 s. The last entry has a null target and only waits 1 s before onDialogEnd.
        dialog.entries = new[]
        {
            new Entry { target = says, timeToNext = 2 },
            new Entry { target = squeak, timeToNext = 1 },
            new Entry { target = walk.gameObject, timeToNext = 1 },
            new Entry { target = null, timeToNext = 1 }
        };
        dialog.onDialogEnd.AddListener(() => Console.WriteLine($"  dialog ended; Lux at {lux.transform.position}"));
        // Listeners run in the order they were added: the message first, then the camera zoom to
        // the cat, then the dialog.
        pc.onGameWin.AddListener(() => Console.WriteLine("  game won"));
        pc.onGameWin.AddListener(() => zoom.ZoomTo(cheeseBubble.transform));
        pc.onGameWin.AddListener(dialog.Play);

        Console.WriteLine("Level: fly at (2, 0) for the frog at (5, 0); cheese at (4, 1.5..3.5) for the cat at (4, 6); exit at (-3, 6).");
        Console.WriteLine("Type moves as H V SECONDS, e.g. 1 0 1.5 holds right for 1.5 s; end the input to stop.");
        string line;
        // Stops when input ends (ReadLine gives null) or when a frame has loaded another scene.
        while (SceneManager.GetActiveScene().name == "Level" && (line = Console.ReadLine()) != null)
        {
            // Tokens are parsed with the invariant culture, so "1.5" always uses a dot. A token
            // that does not parse becomes NaN and fails the check below, as do a wrong token count
            // and negative seconds.
            float[] move = line.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
            if (move.Length != 3 || !move.All(float.IsFinite) || move[2] < 0)
            {
                Console.WriteLine("  expected H V SECONDS, e.g. 1 0 1.5");
                continue;
            }
            // Both axes stay at these values for every frame of this move.
            Input.SetAxis("Horizontal", move[0]);
            Input.SetAxis("Vertical", move[1]);
            // The frame count is the seconds divided by the fixed 0.02 s step, rounded: 1.5 s runs
            // 75 frames. The scene check ends the move early once the level is left.
            for (int frame = 0; frame < Math.Round(move[2] / Time.deltaTime) && SceneManager.GetActiveScene().name == "Level"; frame++)
            {
                // These snapshots are taken before the frame, so the lines after it report only
                // what changed during that frame.
                bool[] asking = { flyBubble.bubble.activeSelf, cheeseBubble.bubble.activeSelf, flyBubble.gameObject.activeSelf };
                string count = counter.text;
                Engine.Run(1);
                if (counter.text != count) Console.WriteLine($"  counter: {counter.text}");
                if (asking[0] && !flyBubble.bubble.activeSelf) Console.WriteLine("  fly delivered to the frog");
                if (asking[1] && !cheeseBubble.bubble.activeSelf) Console.WriteLine("  cheese delivered to the cat");
                if (asking[2] && !flyBubble.gameObject.activeSelf) Console.WriteLine("  the frog faded out");
                if (SceneManager.GetActiveScene().name != "Level") Console.WriteLine($"  scene loaded: {SceneManager.GetActiveScene().name}; the level's objects are gone");
            }
            string inventory = string.Join(" ", pc.inventory.Select(kv => $"{kv.Key}:{kv.Value}"));
            // Time.time is the frame count times 0.02, so 75 frames print t=1.50.
            Console.WriteLine($"t={Time.time:0.00} pos={player.transform.position} facing={movement.startingDirection} " +
                $"walking={player.GetComponent<Animator>().GetBool("walking")} inventory=[{inventory}] counter={counter.text} " +
                $"scene={SceneManager.GetActiveScene().name}");
        }
    }
}
