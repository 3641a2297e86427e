/*
 * Sets the child sprite fully opaque in Awake, then tweens it to transparent over fadeInDuration
 * from Start.
 */
using UnityEngine;
using DG.Tweening;

public class FadeIn : MonoBehaviour
{

    public float fadeInDuration = 1;

    private SpriteRenderer sr;
    
    private void Awake() {
        sr = GetComponentInChildren<SpriteRenderer>();
        sr.color = sr.color.WithA(1);
    }

    private void Start()
    {
        sr.DOColor(sr.color.WithA(0), fadeInDuration).SetEase(Ease.InOutQuad);
    }
}
