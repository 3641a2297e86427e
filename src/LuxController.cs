/*
 * Slides this object along x to finalX over duration when PlayAnimation is called.
 */
using UnityEngine;
using DG.Tweening;

public class LuxController : MonoBehaviour
{
    public float finalX = -7.0f;
    public float duration = 3.0f;

    public void PlayAnimation()
    {
        transform.DOMoveX(finalX, duration);
    }
}
