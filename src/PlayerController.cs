/*
 * Keeps the player's item counts and animates handing items to targets. OnTriggerEnter2D counts
 * each ItemType pickup, fades it out and updates the cheese counter. Give, called by
 * DreamBubbleController, flies item sprites from the player to the target through GiveItem and
 * then hides the target's bubble. Depending on the item, it then leaves a plank in place, fires
 * onGameWin for cheese, or fades the target out.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Audio;
using UnityEngine.Events;
using TMPro;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Keys are ItemType type strings, and a key exists only after its first pickup.
    /// </summary>
    public Dictionary<string, int> inventory = new Dictionary<string, int>();
    public float animationTime = 1f;
    public float pickupTime = 0.5f;
    public Sprite fly;
    public Sprite plank;
    public Sprite stick;
    public Sprite cheese;
    public UnityEvent onGameWin;
    public AudioSource audioSource;
    public AudioClip success;
    public AudioClip collect;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// A type other than these four strings does nothing.
    /// </summary>
    public void Give(string type, Transform target)
    {
        if(type == "fly") 
        { 
            GiveFly(target); 
        } 
        else if(type == "cheese") 
        {
            GiveCheese(target);
        }
        else if(type == "plank")
        {
            GivePlank(target);
        } 
        else if(type == "stick")
        {
            GiveStick(target);
        }
    }

    /// <summary>
    /// Spawns a new sprite at the player and tweens it to the target. On arrival it either recurses
    /// for the next copy or, after the last copy, runs the finishing effects.
    /// </summary>
    void GiveItem(Transform target, Sprite sprite, int howManyTimes, float animTime = 1f)
    {
        GameObject itemObject = new GameObject();
        itemObject.transform.position = transform.position;
        SpriteRenderer itemSR = itemObject.AddComponent<SpriteRenderer>();
        itemSR.sprite = sprite;
        itemSR.sortingOrder = 3;

        itemObject.transform.DOMove(target.position, animTime).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            // Trace for cheese: 13 drops to 12 after the first 1 s flight, then each later copy
            // flies in 0.2 s while the previous one fades. The thirteenth flight ends about 3.4 s
            // in and runs the finish. With a count of 1, the single flight goes straight to the
            // finish.
            if (--howManyTimes > 0)
            {
                itemSR.DOColor(itemSR.color.WithA(0), animTime).SetEase(Ease.InOutQuad);
                GiveItem(target, sprite, howManyTimes, 0.2f);
            }
            else
            {
                audioSource.PlayOneShot(success);
                // The target must carry a DreamBubbleController whose bubble has a BubbleAlpha.
                BubbleAlpha bubbleA = target.GetComponent<DreamBubbleController>().bubble.GetComponent<BubbleAlpha>();
                bubbleA.SetAlpha(0f, animationTime, () =>
                {
                    bubbleA.gameObject.SetActive(false);
                });
                // A plank stays where it landed, drawn below the default sortingOrder 3, and the
                // target's collider is switched off.
                if (sprite == plank)
                {
                    itemSR.sortingOrder = 1;
                    target.GetComponent<DreamBubbleController>().MakeInactive();
                    target.GetComponent<Collider2D>().enabled = false;
                }
                else
                {
                    itemSR.DOColor(itemSR.color.WithA(0), animationTime).SetEase(Ease.InOutQuad);
                    if (sprite == cheese)
                    {
                        target.GetComponent<DreamBubbleController>().MakeInactive();
                        onGameWin.Invoke();
                    } else
                    {
                        // Flies and sticks fade out together with the target's own sprite, and the
                        // target is then deactivated.
                        SpriteRenderer targetSR = target.GetComponent<SpriteRenderer>();
                        targetSR.DOColor(targetSR.color.WithA(0), animationTime).SetEase(Ease.InOutQuad).OnComplete(() =>
                        {
                            targetSR.gameObject.SetActive(false);
                        });
                    }
                }
            }
        });
    }

    void GiveFly(Transform target)
    {
        GiveItem(target, fly, 1);
    }

    void GivePlank(Transform target)
    {
        GiveItem(target, plank, 1);
    }

    void GiveStick(Transform target)
    {
        GiveItem(target, stick, 1);
    }

    void GiveCheese(Transform target)
    {
        GiveItem(target, cheese, 13);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        ItemType it = collision.GetComponent<ItemType>();
        if(it != null)
        {
            // Update inventory
            string type = it.type;
            if (inventory.ContainsKey(type))
            {
                inventory[type]++;
            } else
            {
                inventory.Add(type, 1);
            }
            
            // Collect animation
            // The pickup stops colliding at once, so re-entering during the fade counts nothing more.
            collision.enabled = false;
            SpriteRenderer sr = it.gameObject.GetComponent<SpriteRenderer>();
            sr.DOColor(sr.color.WithA(0), pickupTime).SetEase(Ease.InOutQuad).OnComplete(() =>
            {
                sr.gameObject.SetActive(false);
            });

            audioSource.PlayOneShot(collect);

            // Update UI
            if (type == "cheese")
            {
                // Only the cheese count is shown, in the TextMeshProUGUI on the object tagged
                // Counter.
                GameObject.FindGameObjectWithTag("Counter").GetComponent<TextMeshProUGUI>().text = inventory[type].ToString();
            }
        }
    }
}
