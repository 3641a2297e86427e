using UnityEngine;
using Xunit;

public class FadeTests : EngineTest
{
    [Fact]
    public void FadeInTakesTheChildSpriteFromOpaqueToClear()
    {
        GameObject fader = Make("Fader");
        Make("Black").transform.parent = fader.transform;
        SpriteRenderer black = fader.transform.Find("Black").gameObject.AddComponent<SpriteRenderer>();
        black.color = new Color(0, 0, 0, 0);
        fader.AddComponent<FadeIn>().fadeInDuration = 2;

        Engine.Run(1);
        Assert.Equal(1, black.color.a, 2);
        Seconds(1);
        Assert.InRange(black.color.a, 0.3f, 0.7f);
        Seconds(1);
        Assert.Equal(0, black.color.a, 3);
    }
}
