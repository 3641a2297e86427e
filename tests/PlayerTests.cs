/*
 * Tests player behaviour by driving simulated input and time through EngineTest helpers, then
 * checking transform, animator, inventory, UI text, audio and active scene. Each test builds only
 * the objects it needs, so the components are exercised one behaviour at a time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : EngineTest
{
    [Fact]
    public void WalkingPushesThePlayerAndTurnsItToFaceTheWay()
    {
        Transform player = Player().transform;
        Input.SetAxis("Vertical", -1);
        Seconds(1);
        Assert.True(player.GetComponent<Animator>().GetBool("walking"));
        // One second of full down input must move the player straight down by 2.64 with no
        // sideways drift.
        Assert.Equal("(0.00, -2.64, 0.00)", player.position.ToString());
        // Down motion maps to a z rotation of 270 degrees, checked to one decimal place.
        Assert.Equal(270, player.rotation.z, 1);
    }

    /// <summary>
    /// The cases bound the diagonal threshold: 0.2 on the minor axis stays cardinal (RIGHT, DOWN),
    /// while 0.5 on both axes gives a diagonal.
    /// </summary>
    [Theory]
    [InlineData(0.8f, 0.2f, Direction.RIGHT)]
    [InlineData(0.5f, -0.5f, Direction.RIGHT_DOWN)]
    [InlineData(-0.5f, 0.5f, Direction.LEFT_UP)]
    [InlineData(0.2f, -0.9f, Direction.DOWN)]
    public void FacesDiagonallyOnlyWhenBothAxesPassTheThresholdAndKeepsTheFacingWhenIdle(float h, float v, Direction facing)
    {
        PlayerMovement movement = Player().GetComponent<PlayerMovement>();
        Input.SetAxis("Horizontal", h);
        Input.SetAxis("Vertical", v);
        Seconds(0.5f);
        // Zeroing both axes checks that the facing set while walking survives the idle half second
        // and the walking flag clears.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Seconds(0.5f);
        Assert.Equal(facing, movement.startingDirection);
        Assert.False(movement.GetComponent<Animator>().GetBool("walking"));
    }

    [Fact]
    public void TouchingItemsCountsThemAndShowsTheCheeseCount()
    {
        PlayerController pc = Player();
        TextMeshProUGUI counter = Make("Counter", tag: "Counter").AddComponent<TextMeshProUGUI>();
        foreach (string type in new[] { "cheese", "cheese", "fly" })
        {
            // Each item is placed 0.2 away with a 0.3 collider, so every one overlaps the player
            // on the first run.
            GameObject item = Make(type, 0.2f);
            item.AddComponent<SpriteRenderer>();
            item.AddComponent<ItemType>().type = type;
            Circle(item, 0.3f);
        }
        Engine.Run(1);
        Assert.Equal(2, pc.inventory["cheese"]);
        Assert.Equal(1, pc.inventory["fly"]);
        // The counter shows only the cheese count, so the fly leaves it at "2".
        Assert.Equal("2", counter.text);
        Assert.True(pc.GetComponent<AudioSource>().isPlaying);
        Seconds(0.6f);
        Assert.Null(GameObject.Find("fly"));
    }

    [Fact]
    public void OnlyAFinishTaggedTouchFadesOutToTheNextScene()
    {
        PlayerController pc = Player();
        pc.gameObject.AddComponent<PlayerControllerCorridor>().nextScene = "Corridor";
        GameObject fader = Make("Fader");
        SpriteRenderer black = Child<SpriteRenderer>(fader, "Black");
        black.color = new Color(0, 0, 0, 0);
        fader.AddComponent<FadeOut>();
        // The untagged Door overlaps the player at the origin for 1.5 seconds and must not start
        // the fade.
        Circle(Make("Door"), 0.5f);
        Circle(Make("Exit", 5, 0, "Finish"), 0.5f);
        Seconds(1.5f);
        pc.transform.position = new Vector3(5, 0, 0);
        Seconds(0.5f);
        // Half a second after reaching the Finish exit, the fade is partway and the scene has not
        // yet changed.
        Assert.InRange(black.color.a, 0.2f, 0.8f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Seconds(0.6f);
        Assert.Equal("Corridor", SceneManager.GetActiveScene().name);
    }
}
