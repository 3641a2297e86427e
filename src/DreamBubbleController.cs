/*
 * Shows a target's bubble and collects items as the player walks inward through three rings, whose
 * radii are read from child colliders. FixedUpdate runs a small state machine on the player's
 * distance: reaching the middle ring fades the bubble in, leaving the outer ring fades it out, and
 * entering the inner ring asks the player for itemsNeeded items of itemType. Once MakeInactive
 * runs or a delivery starts, it stops checking.
 */
using UnityEngine;

public class DreamBubbleController : MonoBehaviour
{
    public float bubbleFadeTime = 0.5f;
    public GameObject bubble;
    [Tooltip("Type of the item that is seeked")]
    public string itemType;
    [Tooltip("Number of items needed")]
    public int itemsNeeded;
    private Transform player;
    /// <summary>
    /// These are the CircleCollider2D radius values of the InnerCircle, MiddleCircle and
    /// OuterCircle children. They are compared with the Vector3 distance from this object to the
    /// player.
    /// </summary>
    private float innerR;
    private float middleR;
    private float outerR;
    private bool inactive = false;

    private enum State {
        Outside,
        Outer,
        Middle,
        Inner
    }

    private State currentState = State.Outside;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;

        innerR = transform.Find("InnerCircle").GetComponent<CircleCollider2D>().radius;
        middleR = transform.Find("MiddleCircle").GetComponent<CircleCollider2D>().radius;
        outerR = transform.Find("OuterCircle").GetComponent<CircleCollider2D>().radius;
    }

    public void MakeInactive()
    {
        inactive = true;
    }

    void FixedUpdate()
    {
        if(inactive)
        {
            return;
        }

        // Both checks in a state run in the same step. The bubble fades in only on going from
        // Outer to Middle and fades out only on going from Outer to Outside, so moving between
        // Middle and Outer leaves it as it is.
        switch(currentState)
        {
            case State.Outside:
                DistanceLessThan(outerR, () =>
                {
                    currentState = State.Outer;
                });
                break;
            case State.Outer:
                DistanceGreaterThan(outerR, () =>
                {
                    currentState = State.Outside;
                    bubble.GetComponent<BubbleAlpha>().SetAlpha(0f, bubbleFadeTime);
                });
                DistanceLessThan(middleR, () =>
                {
                    currentState = State.Middle;
                    bubble.GetComponent<BubbleAlpha>().SetAlpha(1f, bubbleFadeTime);
                });
                break;
            case State.Middle:
                DistanceGreaterThan(middleR, () =>
                {
                    currentState = State.Outer;
                });
                DistanceLessThan(innerR, () =>
                {
                    currentState = State.Inner;
                    // AskPlayer runs once per entry into the inner ring. Stepping back out to
                    // Middle and in again asks a second time.
                    AskPlayer();
                });
                break;
            case State.Inner:
                DistanceGreaterThan(innerR, () =>
                {
                    currentState = State.Middle;
                });
                break;
        }
    }

    void DistanceLessThan(float distance, System.Action callback)
    {
        if(Vector3.Distance(transform.position, player.position) < distance)
        {
            callback();
        }
    }

    void DistanceGreaterThan(float distance, System.Action callback)
    {
        if (Vector3.Distance(transform.position, player.position) > distance)
        {
            callback();
        }
    }

    void AskPlayer()
    {
        PlayerController pc = player.GetComponent<PlayerController>();
        // A missing key counts as having none. In that case nothing happens, and the player must
        // leave the inner ring and re-enter to be asked again.
        if(pc.inventory.TryGetValue(itemType, out int value) && value >= itemsNeeded)
        {
            // The inventory is not reduced here.
            // The target stops asking at once, so re-entering during the delivery gives nothing more.
            inactive = true;
            pc.Give(itemType, transform);
        }
    }
}
