/*
 * Loops through the clips in order on the attached AudioSource and keeps playing across scene
 * loads. Whenever nothing is playing, the next clip starts, fades in, and later fades out with
 * DOTween.
 */
using UnityEngine;
using DG.Tweening;

public class BackgroundMusicController : MonoBehaviour
{
    public AudioClip[] clips;
    public float duration = 5.0f;
    public float maxVolume = 1f;
    private int index = -1;
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        if(audioSource.isPlaying)
        {
            return;
        }

        PlayNextClip();
    }

    void PlayNextClip()
    {
        index = (index+1)%clips.Length;
        AudioClip clip = clips[index];
        audioSource.PlayOneShot(clip);
        audioSource.DOFade(maxVolume, duration);
        // The fade-out starts duration seconds before the clip ends. For example, a 60 s clip with
        // duration 5 fades in over 0 to 5 s and fades out over 55 to 60 s.
        Invoke("VolumeDown", clip.length - duration);
    }

    void VolumeDown()
    {
        audioSource.DOFade(0f, duration);
    }
}
