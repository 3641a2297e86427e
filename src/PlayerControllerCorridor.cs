/*
 * When the player touches an object tagged Finish, calls FadeOutToScene with nextScene on the
 * first FadeOut found.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerControllerCorridor : MonoBehaviour
{
    public string nextScene;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Finish")
        {
            FindObjectOfType<FadeOut>().FadeOutToScene(nextScene);
        }
    }
}
