using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DreamBubbleTests : EngineTest
{
    readonly PlayerController pc;
    readonly DreamBubbleController target;
    readonly Image request;
    int wins;

    public DreamBubbleTests()
    {
        pc = Player(5);
        pc.onGameWin.AddListener(() => wins++);
        GameObject g = Make("Frog");
        g.AddComponent<SpriteRenderer>();
        Circle(g, 0.5f, false);
        Child<CircleCollider2D>(g, "InnerCircle").radius = 1;
        Child<CircleCollider2D>(g, "MiddleCircle").radius = 2;
        Child<CircleCollider2D>(g, "OuterCircle").radius = 3;
        target = g.AddComponent<DreamBubbleController>();
        target.bubble = Make("Request");
        request = target.bubble.AddComponent<Image>();
        target.bubble.AddComponent<BubbleAlpha>();
        (target.itemType, target.itemsNeeded) = ("fly", 1);
    }

    /// <summary>
    /// Teleports instead of walking, so the player jumps straight to x and never passes through the
    /// positions in between.
    /// </summary>
    void MoveTo(float x, float seconds = 0.6f)
    {
        pc.transform.position = new Vector3(x, 0, 0);
        Seconds(seconds);
    }

    [Fact]
    public void TheRequestShowsInTheMiddleRingAndHidesOnlyOutsideTheOuterRing()
    {
        // At 2.5 the player is within the outer ring's reach (3.3) but not the middle ring's
        // (2.3). The request stays clear until 1.5, stays shown on the way back to 2.5, and hides
        // at 4.
        MoveTo(2.5f);
        Assert.Equal(0, request.color.a);
        MoveTo(1.5f);
        Assert.Equal(1, request.color.a, 3);
        MoveTo(2.5f);
        Assert.Equal(1, request.color.a, 3);
        MoveTo(4);
        Assert.Equal(0, request.color.a, 3);
    }

    [Theory]
    [InlineData("fly", 1, true)]
    [InlineData("fly", 2, false)]
    [InlineData("stick", 1, false)]
    public void EnteringTheInnerRingGivesOnlyEnoughOfTheAskedType(string held, int needed, bool given)
    {
        // x = 0.5 is within the inner ring's reach of 1.3. Only one fly held against one needed
        // deactivates both the request and the target.
        pc.inventory[held] = 1;
        target.itemsNeeded = needed;
        MoveTo(0.5f, 3);
        Assert.Equal(!given, target.bubble.activeSelf);
        Assert.Equal(!given, target.gameObject.activeSelf);
    }

    [Fact]
    public void GivingFliesTheItemPlaysSuccessAndFadesTheRequestAndTheTarget()
    {
        // A tenth of a second runs Awake and Start before Give is called.
        Seconds(0.1f);
        pc.Give("fly", target.transform);
        Seconds(1.1f);
        Assert.True(pc.GetComponent<AudioSource>().isPlaying);
        Assert.True(target.bubble.activeSelf);
        Seconds(1);
        Assert.False(target.bubble.activeSelf);
        Assert.False(target.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("plank", true, false, 0, false)]
    [InlineData("stick", false, true, 0, false)]
    [InlineData("cheese", true, true, 1, false)]
    [InlineData("bone", true, true, 0, true)]
    public void EachItemEndsItsOwnWay(string type, bool targetActive, bool colliderOn, int won, bool requestActive)
    {
        Seconds(0.1f);
        pc.Give(type, target.transform);
        // No item may win within the first 3.3 s; by 4.8 s the cheese case has won once.
        Seconds(3.2f);
        Assert.Equal(0, wins);
        Seconds(1.5f);
        Assert.Equal(targetActive, target.gameObject.activeSelf);
        // GetComponent looks only at the frog itself, so this is its own 0.5 circle, not a ring on
        // a child.
        Assert.Equal(colliderOn, target.GetComponent<Collider2D>().enabled);
        Assert.Equal(won, wins);
        Assert.Equal(requestActive, target.bubble.activeSelf);
    }
}
