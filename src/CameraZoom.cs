/*
 * Pans the camera to the target's position, keeping the camera's own z, while tweening its
 * orthographic size to finalSize over zoomTime.
 */
using UnityEngine;
using DG.Tweening;

public class CameraZoom : MonoBehaviour
{
    public float zoomTime = 3.0f;
    public float finalSize = 1.7f;

    public void ZoomTo(Transform target)
    {
        transform.DOMove(target.position.WithZ(transform.position.z), zoomTime);
        GetComponent<Camera>().DOOrthoSize(finalSize, zoomTime);
    }
}
