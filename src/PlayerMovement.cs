/*
 * Moves the player from the raw Horizontal and Vertical axes and turns it to face one of eight
 * directions. Each frame, Update sets the Animator's walking flag, picks a Direction, stores a
 * normalized move vector and raises the move flag. FixedUpdate consumes that flag once, tweening
 * the rotation and pushing the Rigidbody2D with a force.
 */
using UnityEngine;
using DG.Tweening;

public enum Direction
{
    LEFT,
    LEFT_UP,
    RIGHT,
    RIGHT_UP,
    UP,
    LEFT_DOWN,
    DOWN,
    RIGHT_DOWN
}

public class PlayerMovement : MonoBehaviour
{
    [Tooltip("Speed of character movement")]
    public float speed = 1.0f;
    [Tooltip("Speed of the character rotation")]
    public float rotationTime = 0.2f;
    [Tooltip("Sprite rotation threshold")]
    [Range(0, 1)]
    public float rotationThreshold = 0.25f;
    public Direction startingDirection = Direction.UP;

    private Rigidbody2D rb;
    private bool move = false;
    private Vector2 moveVector = Vector2.zero;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        float hor = Input.GetAxisRaw("Horizontal");
        float ver = Input.GetAxisRaw("Vertical");

        // Combined input under 0.01 counts as standing still, and the last facing direction is
        // kept.
        if((Mathf.Abs(hor) + Mathf.Abs(ver)) > 0.01) //is walking
        {
            GetComponent<Animator>().SetBool("walking", true);
            // When both axes exceed rotationThreshold, the move is diagonal: hor 0.5 and ver -0.3
            // with threshold 0.25 gives RIGHT_DOWN. Otherwise the stronger axis wins, and a tie
            // goes to UP or DOWN.
            if(Mathf.Abs(hor) > rotationThreshold && Mathf.Abs(ver) > rotationThreshold)
            {
                if(hor > 0)
                {
                    startingDirection = (ver > 0 ? Direction.RIGHT_UP : Direction.RIGHT_DOWN);
                } else
                {
                    startingDirection = (ver > 0 ? Direction.LEFT_UP : Direction.LEFT_DOWN);
                }
            } else
            {
                if (Mathf.Abs(hor) > Mathf.Abs(ver))
                {
                    startingDirection = (hor > 0 ? Direction.RIGHT : Direction.LEFT);
                }
                else
                {
                    startingDirection = (ver > 0 ? Direction.UP : Direction.DOWN);
                }
            }
        } else //is not walking
        {
            GetComponent<Animator>().SetBool("walking", false);
        }

        // Normalizing makes a diagonal push as strong as a straight one, and zero input stays
        // zero.
        moveVector = new Vector2(hor, ver).normalized;

        move = true;
    }

    void Rotate()
    {
        // Angles are degrees counterclockwise from facing right, and RotateMode.Fast takes the
        // shortest turn.
        switch(startingDirection)
        {
            case Direction.LEFT:
                transform.DORotate(new Vector3(0, 0, 180), rotationTime, RotateMode.Fast);
                break;
            case Direction.LEFT_UP:
                transform.DORotate(new Vector3(0, 0, 135), rotationTime, RotateMode.Fast);
                break;
            case Direction.RIGHT_UP:
                transform.DORotate(new Vector3(0, 0, 45), rotationTime, RotateMode.Fast);
                break;
            case Direction.RIGHT:
                transform.DORotate(new Vector3(0, 0, 0), rotationTime, RotateMode.Fast);
                break;
            case Direction.UP:
                transform.DORotate(new Vector3(0, 0, 90), rotationTime, RotateMode.Fast);
                break;
            case Direction.LEFT_DOWN:
                transform.DORotate(new Vector3(0, 0, 225), rotationTime, RotateMode.Fast);
                break;
            case Direction.RIGHT_DOWN:
                transform.DORotate(new Vector3(0, 0, 315), rotationTime, RotateMode.Fast);
                break;
            case Direction.DOWN:
                transform.DORotate(new Vector3(0, 0, 270), rotationTime, RotateMode.Fast);
                break;
        }
    }

    void FixedUpdate()
    {
        // The flag limits the push to one per Update. Extra physics steps before the next Update
        // apply nothing, and several Updates within one step still give a single push.
        if (!move)
        {
            return;
        }

        Rotate();

        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the force scales with
        // speed and the physics step length.
        rb.AddForce(speed * Time.deltaTime * moveVector);

        move = false;      
    }
}
