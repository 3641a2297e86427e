using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : EngineTest
{
    /// <summary>
    /// Counts onDialogEnd calls; xUnit makes a new instance for each test, so the count starts at 0
    /// every time.
    /// </summary>
    int ends;

    Dialog Dialog(params Entry[] entries)
    {
        Dialog dialog = Make("Dialog").AddComponent<Dialog>();
        dialog.entries = entries;
        dialog.onDialogEnd.AddListener(() => ends++);
        return dialog;
    }

    [Fact]
    public void PlaysEachEntryInOrderThenEnds()
    {
        GameObject bubble = Make("Says");
        Image image = bubble.AddComponent<Image>();
        bubble.AddComponent<BubbleAlpha>();
        bubble.SetActive(false);
        AudioSource sound = Make("Squeak").AddComponent<AudioSource>();
        sound.clip = new AudioClip { length = 1 };
        DoEvent doEvent = Make("Walks").AddComponent<DoEvent>();
        int events = 0;
        doEvent.eventToDo.AddListener(() => events++);
        Dialog(new Entry { target = bubble, timeToNext = 1 }, new Entry { target = sound.gameObject, timeToNext = 1 },
            new Entry { target = doEvent.gameObject, timeToNext = 1 }, new Entry { timeToNext = 1 });

        // The checkpoints are cumulative: 0.8, 1.3, 2.3, 4.3 and 4.7 s. The end event is expected
        // between the last two.
        Seconds(0.8f);
        Assert.Equal(1, image.color.a, 3);
        Assert.False(sound.isPlaying);
        Seconds(0.5f);
        Assert.True(sound.isPlaying);
        Assert.Equal(0, events);
        Seconds(1);
        Assert.False(bubble.activeSelf);
        Assert.Equal(1, events);
        Seconds(2);
        Assert.Equal(0, ends);
        Seconds(0.4f);
        Assert.Equal(1, ends);
    }

    [Fact]
    public void AnEmptyDialogDoesNothingAndNeverEnds()
    {
        // With no entries, Play must neither throw nor raise onDialogEnd within 5 s.
        Dialog().Play();
        Seconds(5);
        Assert.Equal(0, ends);
    }

    [Fact]
    public void ABubbleIsClearWhenEnabledAndFadesAllItsPartsTogether()
    {
        GameObject bubble = Make("Bubble");
        Image image = bubble.AddComponent<Image>();
        RawImage face = Child<RawImage>(bubble, "Face");
        TextMeshProUGUI text = face.gameObject.AddComponent<TextMeshProUGUI>();
        BubbleAlpha alpha = bubble.AddComponent<BubbleAlpha>();
        // One frame runs Awake and OnEnable, which must leave the image, the child's RawImage and
        // its text all fully clear.
        Engine.Run(1);
        Assert.Equal(0, image.color.a + face.color.a + text.color.a);

        int calls = 0;
        alpha.SetAlpha(1, 1, () => calls++);
        Seconds(2);
        Assert.Equal(3, image.color.a + face.color.a + text.color.a, 3);
        Assert.Equal(1, calls);
        bubble.SetActive(false);
        bubble.SetActive(true);
        Assert.Equal(0, image.color.a + face.color.a + text.color.a);
    }
}
