/*
 * Fades a bubble's Image, its child RawImages and its child TextMeshPro text together. Each enable
 * makes them transparent, and SetAlpha tweens all of them toward one alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class BubbleAlpha : MonoBehaviour
{

    private Image image;
    private RawImage[] rawImages;
    private TextMeshProUGUI text;

    private void OnEnable()
    {
        Init();
        // Starting transparent on every enable lets callers such as Dialog fade the bubble in
        // right after SetActive(true).
        image.color = image.color.WithA(0f);
        foreach (RawImage rawImg in rawImages)
        {
            rawImg.color = rawImg.color.WithA(0f);
        }
        if(text)
        {
            text.color = text.color.WithA(0f);
        }
    }

    void Init()
    {
        image = GetComponent<Image>();
        rawImages = GetComponentsInChildren<RawImage>();
        text = GetComponentInChildren<TextMeshProUGUI>();
    }

    public void SetAlpha(float alpha, float time, TweenCallback onEnd)
    {
        // Init also runs here, so SetAlpha works if it is called before OnEnable has cached the
        // components.
        if(!image)
        {
            Init();
        }
        // Only the Image tween carries onEnd. The other tweens share its time and ease, so they
        // finish with it.
        image.DOColor(image.color.WithA(alpha), time).SetEase(Ease.InOutQuad).OnComplete(onEnd);
        foreach (RawImage rawImg in rawImages)
        {
            rawImg.DOColor(rawImg.color.WithA(alpha), time).SetEase(Ease.InOutQuad);
        }
        if (text)
        {
            text.DOColor(text.color.WithA(alpha), time).SetEase(Ease.InOutQuad);
        }
    }

    public void SetAlpha(float alpha, float time)
    {
        SetAlpha(alpha, time, () => { });
    }

}
