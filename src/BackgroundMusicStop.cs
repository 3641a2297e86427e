/*
 * Fades the AudioSource on the object named MouseholdCutsceneAudio up to full volume on Start and
 * down to silence on Resume, each over 2 s.
 */
using UnityEngine;
using DG.Tweening;

public class BackgroundMusicStop : MonoBehaviour
{
    public void Start() {
        GameObject.Find("MouseholdCutsceneAudio").GetComponent<AudioSource>().DOFade(1f, 2.0f);
    }

    public void Resume()
    {
        GameObject.Find("MouseholdCutsceneAudio").GetComponent<AudioSource>().DOFade(0f, 2.0f);
    }
}
