/*
 * Tests scene-level components (fades, music, camera follow and zoom, a mover and a delayed event)
 * by advancing simulated time and sampling alpha, volume, position or a counter at chosen moments.
 * The sample times are set near the boundaries the components are expected to respect.
 */
using UnityEngine;
using Xunit;

public class SceneTests : EngineTest
{
    [Fact]
    public void FadeInTakesTheChildSpriteFromOpaqueToClear()
    {
        GameObject fader = Make("Fader");
        SpriteRenderer black = Child<SpriteRenderer>(fader, "Black");
        black.color = new Color(0, 0, 0, 0);
        fader.AddComponent<FadeIn>().fadeInDuration = 2;
        Engine.Run(1);
        // After the first frame the fade starts fully opaque, even though alpha was set to 0.
        Assert.Equal(1, black.color.a, 2);
        Seconds(1);
        // Halfway through the 2-second duration alpha must be mid-range.
        Assert.InRange(black.color.a, 0.3f, 0.7f);
        Seconds(1);
        Assert.Equal(0, black.color.a, 3);
    }

    [Fact]
    public void MusicPlaysTheClipsInTurnFadingEachAndWrapsToTheFirst()
    {
        AudioSource source = Make("Music").AddComponent<AudioSource>();
        source.volume = 0;
        BackgroundMusicController music = source.gameObject.AddComponent<BackgroundMusicController>();
        // Clip lengths 1 and 2 put clip boundaries at 1 and 3 seconds, so the playlist wraps to
        // the first clip at 3.
        music.clips = new[] { new AudioClip { length = 1 }, new AudioClip { length = 2 } };
        music.duration = 0.25f;
        Seconds(1);
        // At t=1 the first clip ends, so volume must be near silent.
        Assert.InRange(source.volume, 0, 0.1f);
        Seconds(1);
        // At t=2, mid second clip, the 0.25 fade is long over and volume is full.
        Assert.Equal(1, source.volume, 3);
        Seconds(1.95f);
        // At t=3.95 the wrapped first clip is near its end and fading down.
        Assert.InRange(source.volume, 0, 0.5f);
    }

    [Fact]
    public void CutsceneAudioFadesUpOnStartAndDownOnResume()
    {
        // The test gives the stop component no link to this source other than the object name.
        AudioSource cutscene = Make("MouseholdCutsceneAudio").AddComponent<AudioSource>();
        cutscene.volume = 0;
        BackgroundMusicStop stop = Make("Stop").AddComponent<BackgroundMusicStop>();
        Seconds(2.1f);
        Assert.Equal(1, cutscene.volume, 3);
        stop.Resume();
        Seconds(2.1f);
        Assert.Equal(0, cutscene.volume, 3);
    }

    [Fact]
    public void TheCameraKeepsOverThePlayer()
    {
        Transform player = Make("Player", 3, 4, "Player").transform;
        GameObject camera = Make("Camera");
        camera.AddComponent<CameraPlayerFollower>();
        Engine.Run(1);
        player.position = new Vector3(-1, 2, 0);
        Engine.Run(1);
        // The camera matches the player's x and y but stays at z -10.
        Assert.Equal("(-1.00, 2.00, -10.00)", camera.transform.position.ToString());
    }

    [Fact]
    public void ZoomMovesTheCameraOverTheTargetAndNarrowsIt()
    {
        Camera lens = Make("Camera").AddComponent<Camera>();
        lens.transform.position = new Vector3(0, 0, -10);
        lens.gameObject.AddComponent<CameraZoom>().ZoomTo(Make("Cat", 2, 5).transform);
        Seconds(3);
        Assert.Equal("(2.00, 5.00, -10.00)", lens.transform.position.ToString());
        // After 3 seconds the camera sits over the target at (2, 5), keeps z at -10 and has
        // narrowed to size 1.7.
        Assert.Equal(1.7f, lens.orthographicSize, 3);
    }

    [Fact]
    public void LuxMovesAlongXOnly()
    {
        LuxController lux = Make("Lux", 2, 3).AddComponent<LuxController>();
        lux.PlayAnimation();
        Seconds(3.1f);
        // Starting at x 2, Lux ends at x -7 while y and z keep their start values.
        Assert.Equal("(-7.00, 3.00, 0.00)", lux.transform.position.ToString());
    }

    [Fact]
    public void WaitThenDoRaisesTheEventAfterTheWait()
    {
        WaitThenDo wait = Make("Wait").AddComponent<WaitThenDo>();
        int raised = 0;
        wait.eventToDo.AddListener(() => raised++);
        wait.DoEvent();
        // At 0.9 seconds nothing has fired; by 1.1 seconds the event has fired exactly once.
        Seconds(0.9f);
        Assert.Equal(0, raised);
        Seconds(0.2f);
        Assert.Equal(1, raised);
    }
}
