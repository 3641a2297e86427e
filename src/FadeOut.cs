using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Fades the child sprite to opaque, then loads the next scene.
/// </summary>
public class FadeOut : MonoBehaviour
{

    public float fadeOutDuration = 1;

    public void FadeOutToScene(string sceneName)
    {
        SpriteRenderer sr = GetComponentInChildren<SpriteRenderer>();
        sr.DOColor(sr.color.WithA(1), fadeOutDuration).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            SceneManager.LoadScene(sceneName);
        });
    }
}
