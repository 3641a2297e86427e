/*
 * Plays a timed chain of entries, then calls onDialogEnd. Each entry is a pause, a bubble to fade
 * in, a sound to play, or a DoEvent to fire. ProcessNewEntry handles the current entry and
 * schedules ShowNextEntry after its timeToNext. ShowNextEntry fades out the previous bubble, then
 * either processes the next entry or, after the last one, waits fadingTime before the end event.
 */
using UnityEngine;
using UnityEngine.Events;

public enum EntryType
{
    BUBBLE,
    SOUND,
    EVENT,
    WAIT
}

[System.Serializable]
public class Entry
{
    [Tooltip("Target can be bubble, sound or nothing (i.e. for waiting at the beginning)")]
    public GameObject target;
    [HideInInspector]
    public EntryType type;
    [Tooltip("Time to the next entry")]
    public float timeToNext = 2f;
}

public class Dialog : MonoBehaviour
{
    [Tooltip("Bubbles as they go chronologically")]
    public Entry[] entries;
    [Tooltip("Time of the bubble fading")]
    public float fadingTime = 0.5f;
    [Tooltip("This is called when the dialog ends")]
    public UnityEvent onDialogEnd;

    private int actualEntry = 0;
    public bool playOnStart = true;

    private void Start()
    {
        if(playOnStart)
        {
            Play();
        }
    }

    public void Play()
    {
        if(entries.Length == 0)
        {
            return;
        }
        ProcessNewEntry();
    }

    void ProcessNewEntry()
    {
        Entry entry = entries[actualEntry];

        // The kind is decided from the target's components, checked in this order. A target with
        // neither BubbleAlpha nor AudioSource must carry DoEvent.
        if(!entry.target)
        {
            entry.type = EntryType.WAIT;
        } else if(entry.target.GetComponent<BubbleAlpha>())
        {
            entry.type = EntryType.BUBBLE;
            entry.target.SetActive(true);
            entry.target.GetComponent<BubbleAlpha>().SetAlpha(1f, fadingTime);
        } else if(entry.target.GetComponent<AudioSource>())
        {
            entry.target.GetComponent<AudioSource>().Play();
            entry.type = EntryType.SOUND;
        } else
        {
            entry.target.GetComponent<DoEvent>().eventToDo.Invoke();
            entry.type = EntryType.EVENT;
        }

        // Advancing before the delay means ShowNextEntry finds the entry just shown at actualEntry
        // - 1.
        actualEntry++;
        Invoke("ShowNextEntry", entry.timeToNext);

    }

    void ShowNextEntry()
    {
        int getRidOfIndex = actualEntry -1;
        if(entries[getRidOfIndex].type == EntryType.BUBBLE)
        {
            entries[getRidOfIndex].target.GetComponent<BubbleAlpha>().SetAlpha(0f, fadingTime, () => {
                entries[getRidOfIndex].target.SetActive(false);
            });
        }

        // Example: three entries with timeToNext 2 and fadingTime 0.5 start at 0, 2 and 4 s. The
        // last bubble fades at 6 s, and onDialogEnd fires at 6.5 s.
        if(actualEntry >= entries.Length)
        {
            Invoke("InvokeOnEnd", fadingTime);
            return;
        }

        ProcessNewEntry();
    }

    void InvokeOnEnd()
    {
        onDialogEnd.Invoke();
    }

}
