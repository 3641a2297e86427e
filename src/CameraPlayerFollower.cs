using UnityEngine;

/// <summary>
/// Keeps the camera centred on the object tagged Player.
/// </summary>
public class CameraPlayerFollower : MonoBehaviour

{


    private Transform player;



    // Start is called before the first frame update

    void Start()

    {

        player = GameObject.FindGameObjectWithTag("Player").transform;

    }



    void FixedUpdate()

    {

        // Z stays at -10 so the camera remains in front of the 2D scene.
        transform.position = player.position.WithZ(-10);

    }

}
